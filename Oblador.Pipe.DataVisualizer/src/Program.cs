/*
 * Starts the program: creates the main window, passes it to a new Presenter whose reference is not
 * kept, and runs the message loop on that window until it closes.
 */
using System;
using System.Windows.Forms;

namespace Oblador.Pipe.DataVisualizer
{
  static class Program
  {
    [STAThread]
    static void Main()
    {
      Application.EnableVisualStyles();
      Application.SetCompatibleTextRenderingDefault(false);

      VisualizerForm form = new VisualizerForm();
      new Presenter(form);
      Application.Run(form);
    }
  }
}
