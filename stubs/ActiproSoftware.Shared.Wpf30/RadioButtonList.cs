// Stand-in for Actipro's WPF controls (see AnimatedProgressBar.cs).
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;

namespace ActiproSoftware.Windows.Controls
{
    /// <summary>
    /// A list whose items are chosen like radio buttons: each item shows as a radio button, checked when selected.
    /// </summary>
    public class RadioButtonList : ListBox
    {
        /// <summary>
        /// Initializes a new instance of the RadioButtonList class.
        /// </summary>
        public RadioButtonList()
        {
            var radioButton = new FrameworkElementFactory(typeof(RadioButton));
            radioButton.SetBinding(ToggleButton.IsCheckedProperty, new Binding("IsSelected") { RelativeSource = RelativeSource.TemplatedParent, Mode = BindingMode.TwoWay });
            radioButton.SetValue(ContentControl.ContentProperty, new TemplateBindingExtension(ContentControl.ContentProperty));
            var itemStyle = new Style(typeof(ListBoxItem));
            itemStyle.Setters.Add(new Setter(TemplateProperty, new ControlTemplate(typeof(ListBoxItem)) { VisualTree = radioButton }));
            ItemContainerStyle = itemStyle;
        }
    }
}
