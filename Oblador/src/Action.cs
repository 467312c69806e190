/*
 * Declares a parameterless void delegate, the callback type Command stores.
 */
namespace Oblador
{
    public delegate void Action();
}
