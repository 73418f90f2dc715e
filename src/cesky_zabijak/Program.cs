namespace cesky_zabijak
{
    static class Program
    {
        /// <summary>
        /// cesky_zabijak.exe NAZEV SOUBOR shows the RTF file; cesky_zabijak.exe NAZEV &lt; text.rtf
        /// shows the RTF text from standard input.
        /// </summary>
        [System.STAThread]
        static void Main(string[] args)
        {
            System.Windows.Forms.Application.EnableVisualStyles();
            WindowsFormsApplication1.ModalniOkno okno = new WindowsFormsApplication1.ModalniOkno();
            if (args.Length < 2)
            {
                okno.ShowRichokno(args.Length > 0 ? args[0] : string.Empty, System.Console.In.ReadToEnd(), 0, 0, 400, 300);
            }
            else
            {
                okno.ShowDialog(args[0], args[1], 0, 0, 400, 300);
            }
        }
    }
}
