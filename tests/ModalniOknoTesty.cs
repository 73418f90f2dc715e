/*
 * Tests open ModalniOkno through ShowDialog or ShowRichokno and read its rich text box while the
 * dialog is still open, then close it with its one button. Zobraz starts a WinForms timer before
 * the blocking call, so Tick runs inside the dialog's message loop. KlikniNaOdkaz fakes a link
 * click by reflection. The tests check the title, the text shown, the error text for a missing
 * file, and field p after a link click.
 */
namespace cesky_zabijak.Tests
{
    // One class, so that no two windows are open at once.
    public class ModalniOknoTesty
    {
        /// <summary>
        /// After Trim, the plain text is "Ahoj svete"; \b and \b0 only switch bold on and off.
        /// </summary>
        private const string Rtf = @"{\rtf1\ansi Ahoj \b svete\b0\par}";

        // Runs the modal call; a timer finds its window, does akce in it and clicks OK.
        private static System.Windows.Forms.Form Zobraz(System.Action zobrazeni, System.Action<System.Windows.Forms.RichTextBox> akce)
        {
            System.Windows.Forms.Form okno = null;
            using (System.Windows.Forms.Timer casovac = new System.Windows.Forms.Timer { Interval = 100 })
            {
                casovac.Tick += (sender, e) =>
                {
                    // A tick can come before the dialog is shown, so it polls every 100 ms until a
                    // form is open.
                    if (System.Windows.Forms.Application.OpenForms.Count == 0)
                        return;
                    // Stopping first keeps later ticks from acting again while akce or the click
                    // runs.
                    casovac.Stop();
                    // Taking form 0 works only because a single window is open at a time.
                    okno = System.Windows.Forms.Application.OpenForms[0];
                    akce(Pole(okno));
                    // Single throws unless exactly one Button sits directly in the form's
                    // Controls, and clicking it lets zobrazeni return.
                    System.Linq.Enumerable.Single(System.Linq.Enumerable.OfType<System.Windows.Forms.Button>(okno.Controls)).PerformClick();
                };
                casovac.Start();
                // This blocks until the dialog closes, and the ticks run on this same thread.
                zobrazeni();
            }
            // This stays null if no tick found an open form before zobrazeni returned.
            return okno;
        }

        private static System.Windows.Forms.RichTextBox Pole(System.Windows.Forms.Form okno)
        {
            return System.Linq.Enumerable.Single(System.Linq.Enumerable.OfType<System.Windows.Forms.RichTextBox>(okno.Controls));
        }

        private static void KlikniNaOdkaz(System.Windows.Forms.RichTextBox box, string odkaz)
        {
            // OnLinkClicked is protected, so reflection raises LinkClicked without a real link in
            // the text.
            typeof(System.Windows.Forms.RichTextBox).GetMethod("OnLinkClicked", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                .Invoke(box, new object[] { new System.Windows.Forms.LinkClickedEventArgs(odkaz) });
        }

        [Xunit.Fact]
        public void ShowDialog_ukaze_soubor_a_zavre_se_pres_OK()
        {
            string soubor = "test_okno.rtf";
            System.IO.File.WriteAllText(soubor, Rtf);
            try
            {
                string text = null;
                System.Windows.Forms.Form okno = Zobraz(() => new WindowsFormsApplication1.ModalniOkno().ShowDialog("Nadpis", soubor, 0, 0, 400, 300),
                    box => text = box.Text.Trim());
                Xunit.Assert.Equal("Nadpis", okno.Text);
                Xunit.Assert.Equal("Ahoj svete", text);
            }
            finally
            {
                System.IO.File.Delete(soubor);
            }
        }

        [Xunit.Fact]
        public void ShowDialog_bez_souboru_ukaze_chybu_bez_odkazu()
        {
            WindowsFormsApplication1.ModalniOkno modalni = new WindowsFormsApplication1.ModalniOkno();
            // The reference is kept to prove that a link click in the error window leaves p
            // untouched.
            System.Diagnostics.Process puvodni = modalni.p;
            string text = null;
            Zobraz(() => modalni.ShowDialog("Nadpis", "neni_tu.rtf", 0, 0, 400, 300),
                box => { text = box.Text; KlikniNaOdkaz(box, "http://example.com/"); });
            Xunit.Assert.Contains("neni_tu.rtf", text);
            Xunit.Assert.Same(puvodni, modalni.p);
        }

        [Xunit.Fact]
        public void ShowRichokno_ukaze_text()
        {
            string text = null;
            Zobraz(() => new WindowsFormsApplication1.ModalniOkno().ShowRichokno("Nadpis", Rtf, 0, 0, 400, 300),
                box => text = box.Text.Trim());
            Xunit.Assert.Equal("Ahoj svete", text);
        }

        [Xunit.Fact]
        public void Odkaz_spusti_prohlizec_s_uvozovkou_jako_22()
        {
            WindowsFormsApplication1.ModalniOkno modalni = new WindowsFormsApplication1.ModalniOkno();
            Zobraz(() => modalni.ShowRichokno("Nadpis", Rtf, 0, 0, 400, 300),
                box => KlikniNaOdkaz(box, "http://example.com/a\"b"));
            Xunit.Assert.Equal("IExplore.exe", modalni.p.StartInfo.FileName);
            // The inner quote must arrive as %22, and the whole URL must be wrapped in quotes.
            Xunit.Assert.Equal("\"http://example.com/a%22b\"", modalni.p.StartInfo.Arguments);
            // This waits up to 10000 ms for the started process to exit.
            Xunit.Assert.True(modalni.p.WaitForExit(10000));
        }
    }
}
