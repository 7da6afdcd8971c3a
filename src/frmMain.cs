/*
 * Lets the user open a binary file and view its disassembly. Open stores the chosen path and calls
 * LoadBin; LoadBin resets the shared Disassembler, reads the file as 32-bit longs, sends each
 * through DoLine with a running long index, and shows the joined lines in the text box. After the
 * first successful load, Reload re-reads the same path.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.IO;


namespace P2Ninja
{
   public partial class frmMain : Form
   {
      /// <summary>
      /// One instance is reused for every load, so its pending-prefix state is cleared with Reset
      /// at the start of LoadBin.
      /// </summary>
      Disassembler dis = new Disassembler();
      string Filepath = "";
      public frmMain()
      {
         InitializeComponent();
      }

      private void cmdOpen_Click(object sender, EventArgs e)
      {
         OpenFileDialog d = new OpenFileDialog();
         d.Filter = "bin files (*.bin)|*.bin|binary files (*.binary)|*.binary|All files (*.*)|*.*";
         if (d.ShowDialog(this) != DialogResult.OK)
         {
            return;
         }
         Filepath = d.FileName;
         LoadBin();
      }

      private void cmdReload_Click(object sender, EventArgs e)
      {
         LoadBin();
      }

      private void LoadBin()
      {
         if (string.IsNullOrEmpty(Filepath))
         {
            return;
         }
         dis.Reset();
         BinaryReader b = null;
         try
         {
            b = new BinaryReader(File.OpenRead(Filepath));
         }
         // A deleted, locked or unreadable file leaves b null, so the message below shows.
         catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException)
         {
         }
         if (b == null)
         {
            MessageBox.Show("Something is wrong with opening the file", "P2Ninja - Error", MessageBoxButtons.OK);
            return;
         }
         //disassamble file 
         long numberOfLongs = b.BaseStream.Length / 4;
         numberOfLongs *= 4;
         uint position = 0;
         StringBuilder s = new StringBuilder();
         while (b.BaseStream.Position < numberOfLongs)
         {
            // ReadUInt32 reads little-endian.
            uint value = b.ReadUInt32();
            OutputLine o = dis.DoLine(position, value);
            s.AppendLine(o.ToString());
            // Counts longs rather than bytes; OutputLine turns the index into a cog, lut or hub
            // address.
            position++;
         }
         // Closes the file so it can be rewritten before the next Reload.
         b.Close();
         txtMain.Text = s.ToString();
         cmdReload.Visible = true;
      }

   }
}
