/*
 * Shows modal, fixed-size, topmost windows holding a read-only rich text box and an OK button that
 * closes them. ShowDialog reads RTF from a file in the current working directory, and ShowRichokno
 * takes the RTF text directly. Both send link clicks to one handler that starts Internet Explorer
 * with the link and keeps that process in p, which all windows of one instance share. Each call
 * blocks until its window is closed and then disposes the form.
 */
namespace WindowsFormsApplication1
{
    class ModalniOkno
    {
        /// <summary>
        /// Starts as a process that was never started, so the first link click disposes that object
        /// before storing a real one.
        /// </summary>
        public System.Diagnostics.Process p = new System.Diagnostics.Process();
        public void ShowDialog(string nazev_formulare, string nazev_souboru, int souradnice_x, int souradnice_y, int sirka_formulare, int vyska_formulare)
        {
            System.Windows.Forms.Form prompt = new System.Windows.Forms.Form();
            prompt.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            prompt.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle; // Prevent sizing
            prompt.Width = sirka_formulare;
            prompt.Height = vyska_formulare;
            prompt.Text = nazev_formulare;
            prompt.MaximizeBox = false;
            prompt.MinimizeBox = false;
            System.Windows.Forms.RichTextBox richtext = new System.Windows.Forms.RichTextBox();
            richtext.Left = 10;
            richtext.Top = 10;
            // The sizes come from the window size. With a 400×300 window, the box spans x 10–385
            // and y 10–230, and the 100-wide button sits at x 150–250 and y 241, centred under it.
            richtext.Width = sirka_formulare - 25;
            richtext.Height = vyska_formulare - 80;
            richtext.ReadOnly = true;
            richtext.BackColor = System.Drawing.Color.White;
            System.Windows.Forms.Button confirmation = new System.Windows.Forms.Button();
            confirmation.Text = "OK";
            confirmation.Left = sirka_formulare / 2 - 50;
            confirmation.Width = 100;
            confirmation.Top = vyska_formulare - 59;
            confirmation.Click += (sender, e) => { prompt.Close(); };

            System.IO.Stream myStream = null;
            System.Windows.Forms.OpenFileDialog fileDialog = new System.Windows.Forms.OpenFileDialog();
            System.IO.StreamReader reader;
            string obsah;
            richtext.Clear();
            // The dialog is never shown. It only builds the path, current directory plus "/" plus
            // the name, so that OpenFile can open that file for reading.
            fileDialog.FileName = System.IO.Directory.GetCurrentDirectory() + "/" + nazev_souboru;
            // Any failure here, such as a missing file or text that is not valid RTF, shows its
            // message in the box, and the window still opens.
            try
            {
                if ((myStream = fileDialog.OpenFile()) != null)
                {
                    using (myStream)
                    {
                        reader = new System.IO.StreamReader(myStream);
                        obsah = reader.ReadToEnd();
                        reader.Close();
                        richtext.Clear();
                        richtext.Rtf = obsah;
                        // Link clicks are handled only when the file loaded; if loading failed,
                        // the box shows plain error text with no handler.
                        richtext.LinkClicked += new System.Windows.Forms.LinkClickedEventHandler(this.richtextbox_LinkClicked);
                    }
                }
            }
            catch (System.Exception chyba) { richtext.Text = chyba.Message; }
            fileDialog.Dispose();
            prompt.Controls.Add(confirmation);
            prompt.Controls.Add(richtext);
            prompt.TopMost = true;
            // Blocks until OK or the close box ends the dialog, so Dispose runs only after the
            // user dismisses it.
            prompt.ShowDialog();
            prompt.Dispose();
        }
        public void ShowRichokno(string nazev_formulare, string obsah, int souradnice_x, int souradnice_y, int sirka_formulare, int vyska_formulare)
        {
            System.Windows.Forms.Form prompt = new System.Windows.Forms.Form();
            prompt.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            prompt.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle; // Prevent sizing
            prompt.Width = sirka_formulare;
            prompt.Height = vyska_formulare;
            prompt.Text = nazev_formulare;
            prompt.MaximizeBox = false;
            prompt.MinimizeBox = false;
            System.Windows.Forms.RichTextBox richtext = new System.Windows.Forms.RichTextBox();
            richtext.Left = 10;
            richtext.Top = 10;
            richtext.Width = sirka_formulare - 25;
            richtext.Height = vyska_formulare - 80;
            richtext.ReadOnly = true;
            richtext.BackColor = System.Drawing.Color.White;
            System.Windows.Forms.Button confirmation = new System.Windows.Forms.Button();
            confirmation.Text = "OK";
            confirmation.Left = sirka_formulare / 2 - 50;
            confirmation.Width = 100;
            confirmation.Top = vyska_formulare - 59;
            confirmation.Click += (sender, e) => { prompt.Close(); };

            richtext.Clear();
            // There is no catch here, so text that is not valid RTF throws to the caller before
            // any window appears.
            richtext.Rtf = obsah;
            richtext.LinkClicked += new System.Windows.Forms.LinkClickedEventHandler(this.richtextbox_LinkClicked);
            
            prompt.Controls.Add(confirmation);
            prompt.Controls.Add(richtext);
            prompt.TopMost = true;
            prompt.ShowDialog();
            prompt.Dispose();
        }

        void richtextbox_LinkClicked(object sender, System.Windows.Forms.LinkClickedEventArgs e)
        {
            // A null link counts as empty, and quotes become %22 so the link stays one quoted
            // argument; a"b is passed as "a%22b".
            string odkaz = (e.LinkText ?? string.Empty).Replace("\"", "%22");
            // Each click releases the previous process and keeps the newest browser process in p.
            p?.Dispose();
            p = System.Diagnostics.Process.Start("IExplore.exe", "\"" + odkaz + "\"");
        }
    }
}
