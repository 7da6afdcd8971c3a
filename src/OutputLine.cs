/*
 * Holds one decoded long and renders it as a fixed-layout text line. The line holds an address,
 * "$" with the long in eight hex digits, the condition right-aligned in a 20-column field so
 * mnemonics line up, then mnemonic, operands and suffix, each separated by a space.
 */
using System.Text;

namespace P2Ninja
{
   public class OutputLine
   {
      public uint Position;
      public uint Hexvalue;
      public string Condition;
      public string Mnemonic;
      public string Parameters;
      public string Suffix;

      public OutputLine()
      {
         Position = 0;
         Hexvalue = 0;
         Condition = "";
         Mnemonic = "";
         Parameters = "";
         Suffix = "";
      }
      public override string ToString()
      {
         StringBuilder b = new StringBuilder();
         b.Append(MakeAddress(Position)); //position
         b.Append("  ");
         b.Append("$");
         b.Append(Hexvalue.ToString("X8")); // hex value
         b.Append("  ");
         // Condition must be at most 20 characters or the pad count goes negative and throws; the
         // longest table entry is 19.
         b.Append(new string(' ', 20 - Condition.Length));//condition with padding to right allign all mnemonics
         b.Append(Condition);//condition
         b.Append(" ");
         b.Append(Mnemonic);//mmmm
         b.Append(" ");
         b.Append(Parameters);//parameters
         b.Append(" ");
         b.Append(Suffix);//suffix
         return b.ToString();
      }
      private string MakeAddress(uint position)
      {
         StringBuilder b = new StringBuilder();
         // The ranges are taken from Position, a long index: 0x1FF gives "cog$1FF", 0x250 gives
         // "lut$250", and 0x400 gives the hub byte address "$001000".
         if (Position < 0x200)
         {
            //cog
            b.Append("cog$");
            b.Append(Position.ToString("X3"));
         }
         else if (Position < 0x400)
         {
            //lut
            b.Append("lut$");
            b.Append(Position.ToString("X3"));
         }
         else
         {
            //hub
            b.Append("$");
            b.Append((Position * 4).ToString("X6"));
         }
         return b.ToString();
      }
   }
}
