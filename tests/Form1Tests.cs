/*
 * Tests the real window by filling its text boxes and clicking its button, as a user would. Each
 * test instance gets its own temporary directory, which Dispose deletes. Any other form that opens
 * during a click counts as a message box and is closed. The checks cover the exact ciphertext, the
 * output length, a full round trip, and that bad paths leave the files unchanged.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Xunit;

namespace first3.Tests
{
    public class Form1Tests : IDisposable
    {
        readonly string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        readonly Form1 form = new Form1();

        public Form1Tests()
        {
            Directory.CreateDirectory(dir);
            form.Show();
        }

        public void Dispose()
        {
            form.Dispose();
            Directory.Delete(dir, true);
        }

        // Clicks the button with these entries, closing each message box that it shows; returns how many it showed.
        int Run(string input, string output, string password)
        {
            // Find searches nested controls by the names set in the designer.
            form.Controls.Find("textBoxInput", true)[0].Text = input;
            form.Controls.Find("textBoxOutput", true)[0].Text = output;
            form.Controls.Find("textBoxPassword", true)[0].Text = password;
            int shown = 0;
            // This timer ticks on the UI thread. It can only fire while a modal box is pumping
            // messages inside the click, so each tick closes at most one extra form.
            using (var timer = new Timer { Interval = 50 })
            {
                timer.Tick += delegate
                {
                    foreach (Form open in Application.OpenForms)
                        if (open != form) { shown++; open.Close(); return; }
                };
                timer.Start();
                ((Button)form.Controls.Find("buttonEncryptDecrypt", true)[0]).PerformClick();
            }
            return shown;
        }

        static byte[] FromHex(string hex)
        {
            // Each byte comes from two hex digits. Integer division drops an odd trailing digit.
            return Enumerable.Range(0, hex.Length / 2).Select(i => Convert.ToByte(hex.Substring(2 * i, 2), 16)).ToArray();
        }

        // Encrypts plain in the window, decrypts the result back in the same window, and returns the encrypted bytes.
        byte[] EncryptAndDecrypt(byte[] plain)
        {
            string input = Path.Combine(dir, "plain.txt"), encrypted = Path.Combine(dir, "plain.enc"), decrypted = Path.Combine(dir, "plain.dec");
            File.WriteAllBytes(input, plain);
            // The same button and password turn the ciphertext back into plaintext.
            Run(input, encrypted, "s3cret");
            Run(encrypted, decrypted, "s3cret");
            Assert.Equal(plain, File.ReadAllBytes(decrypted));
            return File.ReadAllBytes(encrypted);
        }

        [Fact]
        public void EncryptsToTheReferenceAndDecryptsBackInTheSameWindow()
        {
            byte[] encrypted = EncryptAndDecrypt(Encoding.ASCII.GetBytes("Hello, Blowfish! This file has 45 bytes, ok.\n"));
            // The 90 hex digits give 45 bytes, so the output is as long as the input, with no
            // padding up to a multiple of 8.
            Assert.Equal(FromHex("423ec38e48956ec254cd45831927c4649ff74ac2af041eba2b6969b11b3af84c2b818e2bff09308a206f6b2e0a"), encrypted);
        }

        [Fact]
        public void WholeBlocksRoundTripWithNothingAdded()
        {
            byte[] plain = Encoding.ASCII.GetBytes("sixteen bytes!!\n");
            byte[] encrypted = EncryptAndDecrypt(plain);
            // 16 bytes is two whole blocks, and the output length still equals the input length.
            Assert.Equal(16, encrypted.Length);
            Assert.NotEqual(plain, encrypted);
        }

        [Fact]
        public void ReportsAnExistingOutputOrAMissingInputAndWritesNothing()
        {
            string input = Path.Combine(dir, "plain.txt"), existing = Path.Combine(dir, "existing.enc"), output = Path.Combine(dir, "missing.enc");
            File.WriteAllText(input, "some text to encrypt");
            File.WriteAllText(existing, "already here");

            // Exactly one box appears, and the existing file keeps its contents.
            Assert.Equal(1, Run(input, existing, "s3cret"));
            Assert.Equal("already here", File.ReadAllText(existing));

            // A missing input also shows exactly one box and creates no output file.
            Assert.Equal(1, Run(Path.Combine(dir, "missing.txt"), output, "s3cret"));
            Assert.False(File.Exists(output));
        }
    }
}
