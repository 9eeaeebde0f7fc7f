using System;
using System.Windows.Forms;

namespace BiHuanClient
{
    /// <summary>
    /// Asks for the sub-folder of a recording. OK, or Enter, takes the text.
    /// </summary>
    public partial class PathSelector : Form
    {
        private string _selectedDirectory;

        public PathSelector()
        {
            InitializeComponent();
        }

        public string SelectedDirectory
        {
            get { return _selectedDirectory; }
            set
            {
                _selectedDirectory = value;
                textBox1.Text = value;
            }
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            _selectedDirectory = textBox1.Text;
        }
    }
}
