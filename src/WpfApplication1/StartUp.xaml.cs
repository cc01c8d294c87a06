using System.Windows;

namespace WpfApplication1
{
    /// <summary>
    /// Start-up window, shown while the main window is built.
    /// </summary>
    public partial class StartUp : Window
    {
        public StartUp()
        {
            InitializeComponent();
        }
    }
}
