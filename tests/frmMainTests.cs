using System;
using System.Linq;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

// Every Disassembler adds to one static instruction list, which is not safe to fill from two
// threads at once.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace P2Ninja.Tests
{
   public class frmMainTests
   {
      private static object Field(frmMain f, string name)
      {
         return typeof(frmMain).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f);
      }

      private static string[] Reload(frmMain f)
      {
         typeof(frmMain).GetMethod("cmdReload_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(f, new object[] { null, EventArgs.Empty });
         return ((TextBox)Field(f, "txtMain")).Text.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
      }

      /// <summary>
      /// Little-endian words, then the given number of trailing bytes.
      /// </summary>
      private static byte[] Words(int trailing, params uint[] words)
      {
         byte[] b = new byte[words.Length * 4 + trailing];
         for (int i = 0; i < words.Length; i++)
         {
            BitConverter.GetBytes(words[i]).CopyTo(b, i * 4);
         }
         return b;
      }

      [Fact]
      public void ReloadShowsTheListingAndReadsTheRewrittenFile()
      {
         frmMain f = new frmMain();
         // No file chosen yet: nothing happens.
         Assert.Empty(Reload(f));
         Assert.False(((ToolStripButton)Field(f, "cmdReload")).Available);

         string path = Path.GetTempFileName();
         try
         {
            File.WriteAllBytes(path, Words(2, 0xF6040A07, 0xFF000001));
            typeof(frmMain).GetField("Filepath", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(f, path);
            string[] lines = Reload(f);
            Assert.Equal(2, lines.Length);
            Assert.EndsWith("MOV 5, #7 ", lines[0]);
            Assert.EndsWith("'AUGS #512", lines[1]);
            Assert.True(((ToolStripButton)Field(f, "cmdReload")).Available);

            // The file ended in AUGS; the rewritten file's first word must not take it.
            File.WriteAllBytes(path, Words(0, 0xF6040803, 0xF6200603));
            lines = Reload(f);
            Assert.Equal(2, lines.Length);
            Assert.StartsWith("cog$000  $F6040803", lines[0]);
            Assert.EndsWith("MOV 4, #3 ", lines[0]);
            Assert.EndsWith("NOT 3 ", lines[1]);

            // A deleted file shows the error, closed here once it is up, and keeps the listing.
            File.Delete(path);
            Timer t = new Timer { Interval = 200 };
            t.Tick += (s, e) => { foreach (Form m in Application.OpenForms.Cast<Form>().ToList()) { if (m != f) m.Close(); } };
            t.Start();
            Assert.Equal(lines, Reload(f));
            t.Stop();
         }
         finally
         {
            File.Delete(path);
         }
      }
   }
}
