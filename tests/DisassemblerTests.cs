/*
 * Checks the disassembler in two ways. First, a list of words is decoded in order and each result
 * is compared with an expected listing line. Second, the embedded instruction table is checked for
 * entries that an earlier entry always catches first. The listing cases share one Disassembler, so
 * their order matters: an AUGS or AUGD word stays pending and is folded into a later immediate
 * operand, as the ##515 and ##1025 lines show. The second test builds P2Instruction objects from
 * the table's tab-split lines and probes each entry with generated words.
 */
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using Xunit;

namespace P2Ninja.Tests
{
   public class DisassemblerTests
   {
      [Fact]
      public void ListingFollowsTheDecodingRules()
      {
         // position, word, expected line with runs of spaces shown as one
         object[][] cases =
         {
            new object[] { 0x000u, 0xF6040A07u, "cog$000 $F6040A07 MOV 5, #7" },            // register D, immediate S
            new object[] { 0x001u, 0xC1100202u, "cog$001 $C1100202 IF_C{IF_LT} ADD 1, 2 WC" },
            new object[] { 0x002u, 0xF60C0A07u, "cog$002 $F60C0A07 MOV 5, #7 WZ" },
            new object[] { 0x003u, 0xF6200603u, "cog$003 $F6200603 NOT 3" },                // D,{#}S|D collapses
            new object[] { 0x004u, 0x0D647059u, "cog$004 $0D647059 _RET_ DRVH #56" },       // {#}D, L at bit 18
            new object[] { 0x005u, 0xFB07ED61u, "cog$005 $FB07ED61 RDLONG PA, PTRA++" },
            new object[] { 0x006u, 0xAB1C053Fu, "cog$006 $AB1C053F IF_Z{IF_E} RDLONG 2, PTRA [-1] WCZ" },
            new object[] { 0x007u, 0xFB04155Fu, "cog$007 $FB04155F POPA 10" },
            new object[] { 0x008u, 0xFC6CC961u, "cog$008 $FC6CC961 PUSHA #100" },           // {#!}D, L at bit 19
            new object[] { 0x009u, 0xFF000001u, "cog$009 $FF000001 'AUGS #512" },
            new object[] { 0x00Au, 0xF6000805u, "cog$00A $F6000805 MOV 4, 5" },             // register S leaves AUGS pending
            new object[] { 0x00Bu, 0xF6040803u, "cog$00B $F6040803 MOV 4, ##515" },
            new object[] { 0x00Cu, 0xFF800002u, "cog$00C $FF800002 'AUGD #1024" },
            new object[] { 0x00Du, 0xFC6C0380u, "cog$00D $FC6C0380 WRLONG ##1025, PTRB" },
            new object[] { 0x00Eu, 0xFD800400u, "cog$00E $FD800400 JMP #\\1024" },
            new object[] { 0x00Fu, 0xFD900010u, "cog$00F $FD900010 JMP #16" },
            new object[] { 0x010u, 0xFE200100u, "cog$010 $FE200100 CALLD (PB), #\\256" },
            new object[] { 0x011u, 0xFD7D946Fu, "cog$011 $FD7D946F MODCZ _C, _Z WCZ" },
            new object[] { 0x012u, 0xFD6C146Fu, "cog$012 $FD6C146F MODZ _Z WZ" },
            new object[] { 0x013u, 0xFD700604u, "cog$013 $FD700604 LOCKNEW 3 WC" },
            new object[] { 0x014u, 0xF4140E03u, "cog$014 $F4140E03 TESTB 7, #3 WC" },
            new object[] { 0x015u, 0xF44C0E03u, "cog$015 $F44C0E03 TESTB 7, #3 ANDZ" },
            new object[] { 0x016u, 0xF41C0E03u, "cog$016 $F41C0E03 BITL 7, #3 WCZ" },
            new object[] { 0x017u, 0xF8680202u, "cog$017 $F8680202 GETNIB 1, 2, #5" },
            new object[] { 0x1FFu, 0xF607F800u, "cog$1FF $F607F800 MOV OUTA, #0" },
            new object[] { 0x200u, 0xFBD00000u, "lut$200 $FBD00000" },                     // no line matches
            new object[] { 0x400u, 0x00000000u, "$001000 $00000000 NOP" },
         };
         // One instance serves all cases, so the AUGS at $009 is still pending at $00B and joins
         // that immediate: 512 + 3 gives ##515.
         Disassembler dis = new Disassembler();
         foreach (object[] c in cases)
         {
            string line = dis.DoLine((uint)c[0], (uint)c[1]).ToString();
            // Trimming and collapsing runs of spaces makes the check ignore column padding.
            Assert.Equal((string)c[2], Regex.Replace(line.Trim(), " +", " "));
         }
      }

      [Fact]
      public void NoTableLineIsShadowed()
      {
         List<string[]> lines = new List<string[]>();
         StreamReader s = new StreamReader(typeof(Disassembler).Assembly.GetManifestResourceStream("P2Ninja.Istr_DB.txt"));
         // The first line is a header; blank and #-prefixed lines are also dropped below, so
         // lines[i] and table[i] describe the same entry.
         s.ReadLine();
         while (!s.EndOfStream)
         {
            string l = s.ReadLine();
            if (l.Length > 0 && !l.StartsWith("#"))
            {
               lines.Add(l.Split('\t'));
            }
         }
         List<P2Instruction> table = lines.ConvertAll(l => new P2Instruction(l));
         Assert.True(table.Count > 400);
         for (int i = 0; i < table.Count; i++)
         {
            // Columns 3 and 4 hold the mask and the pattern as decimal numbers.
            uint mask = uint.Parse(lines[i][3]);
            uint pattern = uint.Parse(lines[i][4]);
            // C, Z and I/L are bits 20, 19 and 18; try every mix of those the mask leaves open.
            bool reached = false;
            for (uint czi = 0; czi < 8 && !reached; czi++)
            {
               // Bits the mask fixes keep the pattern's value; for example, czi = 5 sets bits 20
               // and 18, and if the mask fixes bit 18, only bit 20 is added.
               uint word = pattern | ((czi << 18) & ~mask);
               // FindIndex returns the first match, so reached is true only when no earlier entry
               // claims this word; one such word ends the loop.
               reached = table.FindIndex(t => t.IsMatch(word)) == i;
            }
            // The failure message is the offending table line.
            Assert.True(reached, string.Join(" ", lines[i]));
         }
      }
   }
}
