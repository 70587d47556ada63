using System.Windows.Forms;

namespace MwxCom
{
    /// <summary>
    /// The main window. It only holds the controls; Controller binds them and lays out the
    /// strobe groups on Load.
    /// </summary>
    public partial class Form1 : Form
    {
        public Form1()
        {
            InitializeComponent();
        }
    }
}
