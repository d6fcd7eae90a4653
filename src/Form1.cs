/*
 * Each click gives a new MyStream the password and both file paths, then runs its Blowfish OFB
 * routine on them.
 */
using System;
using System.Windows.Forms;

namespace first3
{
    public partial class Form1 : Form
    {
        public Form1()
        {
            InitializeComponent();
        }

        private void buttonEncryptDecrypt_Click(object sender, EventArgs e)
        {
            MyStream myStream = new MyStream();
            myStream.pass = textBoxPassword.Text;
            myStream.Blowfish_OFB_Mode(textBoxInput.Text, textBoxOutput.Text);
        }
    }
}
