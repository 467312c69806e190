/*
 * Fills a combo box with every value of an enum type and binds its SelectedValue to a property of
 * a data object. Each item shows the value's Description attribute text, or the value's name when
 * it has none. The two-argument BindEnum finds the property by reflection and passes its type to
 * the three-argument form, which builds the items and adds the binding.
 */
using System;
using System.Reflection;
using System.ComponentModel;
using System.Windows.Forms;

namespace Oblador.Pipe
{
    public class ComboBoxEnum : ComboBox
    {
        internal static string GetDescription(Enum value)
        {
            FieldInfo fi = value.GetType().GetField(value.ToString());
            DescriptionAttribute[] attributes = (DescriptionAttribute[])fi.GetCustomAttributes(typeof(DescriptionAttribute), false);
            if (attributes.Length > 0)
                return attributes[0].Description;
            return value.ToString();
        }
        public void BindEnum(object dataSource, string dataMember)
        {
            Type type = dataSource.GetType();
            PropertyInfo property = type.GetProperty(dataMember);
            if (property == null)
            {
                throw new ArgumentException("Свойство " + dataMember + " не найдено");
            }
            BindEnum(dataSource, dataMember, property.PropertyType);
        }
        public void BindEnum(object dataSource, string dataMember, Type dataMemberType)
        {
            if (!dataMemberType.IsEnum)
            {
                throw new Exception();
            }
            Array values = Enum.GetValues(dataMemberType);
            Pair[] pairs = new Pair[values.Length];
            for (int i = 0; i < values.Length; i++)
            {
                pairs[i] = new Pair() { Value = (Enum)values.GetValue(i), Text = GetDescription((Enum)values.GetValue(i)) };
            }
            DataSource = pairs;
            DisplayMember = "Text";
            ValueMember = "Value";
            DataBindings.Add("SelectedValue", dataSource, dataMember);
        }
        /// <summary>
        /// Item type for the list; Text and Value must keep these names because DisplayMember and
        /// ValueMember refer to them as strings.
        /// </summary>
        public class Pair
        {
            public string Text { get; set; }
            public Enum Value { get; set; }
        }
    }
}
