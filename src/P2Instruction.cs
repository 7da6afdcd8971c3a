/*
 * One table row: a long matches when its bits under the mask equal the find value.
 */
using System.Text;

namespace P2Ninja
{
   public class P2Instruction
   {
      public readonly string Mnemonic;
      public readonly string Syntax;
      public readonly string Suffix;
      public readonly string Encoding;

      private readonly uint _mask;
      private readonly uint _find;


      public P2Instruction(string[] values)
      {
         Mnemonic = values[0];
         Syntax = values[1];
         Suffix = values[2];
         // Mask and find are parsed as decimal, and a row with fewer than six columns throws.
         _mask = uint.Parse(values[3]);
         _find = uint.Parse(values[4]);
         Encoding = values[5];
      }
      public bool IsMatch(uint value)
      {
         return ((value & _mask) == _find);
      }
   }
}
