/*
 * Decodes 32-bit instruction longs into display lines. The constructor loads a tab-separated
 * instruction table from an embedded resource. DoLine matches each long against that table, takes
 * the condition from the top four bits, and builds the operand and flag-suffix text through
 * DoParam and DoSuffix. The bGet_/nGet_ helpers cut fields from fixed bit positions, and the
 * sGet_/sFormat helpers render them. AUGS and AUGD longs are not looked up: they park their 23-bit
 * payload in _augs/_augd, and a later immediate S or literal D operand merges it in as upper bits
 * and clears it, so longs must be fed in program order and Reset must run before a new stream.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Reflection;
using System.IO;

namespace P2Ninja
{
   public class Disassembler
   {
      //                                             %0000  %0001  %0010  %0011  %0100  %0101  %0110  %0111  %1000  %1001  %1010  %1011  %1100  %1101  %1110  %1111   
      private static readonly string[] Int2Condition = { "_RET_", "IF_NC_AND_NZ{IF_GT}", "IF_NC_AND_Z", "IF_NC{IF_GE}", "IF_C_AND_NZ", "IF_NZ{IF_NE}", "IF_C_NE_Z", "IF_NC_OR_NZ", "IF_C_AND_Z", "IF_C_EQ_Z", "IF_Z{IF_E}", "IF_NC_OR_Z", "IF_C{IF_LT}", "IF_C_OR_NZ", "IF_C_OR_Z{IF_LE}", "" };
      /// <summary>
      /// Indexed by a 4-bit flag-operation field from sGet_cc or sGet_zz; the 16 entries cover
      /// every value 0..15.
      /// </summary>
      private static readonly string[] Int2Carryzero = { "_CLR", "_NC_AND_NZ", "_NC_AND_Z", "_NC", "_C_AND_NZ", "_NZ", "_C_NE_Z", "_NC_OR_NZ", "_C_AND_Z", "_C_EQ_Z", "_Z", "_NC_OR_Z", "_C", "_C_OR_NZ", "_C_OR_Z", "_SET" };
      /// <summary>
      /// Indexed by the 2-bit W field (bits 22..21), so all four values 0..3 map to an entry.
      /// </summary>
      private static readonly string[] Int2Register = { "(PA)", "(PB)", "(PTRA)", "(PTRB)" };
      /// <summary>
      /// Names for register addresses 0x1F0..0x1FF; sFormatReg subtracts 0x1F0, so address 0x1F8
      /// gives index 8, "PTRA".
      /// </summary>
      private static readonly string[] Int2SpecialReg = { "IJMP3", "IRET3", "IJMP2", "IRET2", "IJMP1", "IRET1", "PA", "PB", "PTRA", "PTRB", "DIRA", "DIRB", "OUTA", "OUTB", "INA", "INB" };


      /// <summary>
      /// Static and shared by every instance; the constructor appends rows in file order, and
      /// DoLine scans them in that same order.
      /// </summary>
      private static readonly List<P2Instruction> InstructionList = new List<P2Instruction>();

      /// <summary>
      /// Payload of the last AUGD, or null when none is pending; it survives across DoLine calls
      /// until a literal D operand consumes it, a later AUGD replaces it, or Reset clears it.
      /// </summary>
      private uint? _augd = null;
      /// <summary>
      /// Payload of the last AUGS, or null when none is pending; an immediate S operand consumes
      /// it, a later AUGS replaces it, and Reset clears it.
      /// </summary>
      private uint? _augs = null;

      public Disassembler()
      {
         // read the db file from the embedded resource
         var myAssembly = Assembly.GetExecutingAssembly();
         // If no resource has this name the stream is null, and the StreamReader constructor
         // throws.
         var stream = myAssembly.GetManifestResourceStream("P2Ninja.Istr_DB.txt");
         StreamReader s = new StreamReader(stream);
         // The first line is read and discarded as a header before any rows are parsed.
         s.ReadLine();
         while (!s.EndOfStream)
         {
            string l = s.ReadLine();
            // Blank lines and lines starting with '#' are skipped, so the table may hold spacing
            // and remarks.
            if (string.IsNullOrEmpty(l)) { continue; }
            if (l.StartsWith("#")) { continue; }
            // Columns are tab-separated, in the order P2Instruction reads them.
            P2Instruction i = new P2Instruction(l.Split('\t'));
            InstructionList.Add(i);
         }
         s.Close();
      }
      /// <summary>
      /// Drops any pending prefix so a new stream does not inherit upper bits from the end of the
      /// previous one.
      /// </summary>
      public void Reset()
      {
         _augd = null;
         _augs = null;
      }
      /// <summary>
      /// Returns an OutputLine; if nothing matches, only Position and Hexvalue are set.
      /// </summary>
      public OutputLine DoLine(uint position, uint value)
      {
         OutputLine l = new OutputLine();
         l.Position = position;
         l.Hexvalue = value;
         // An all-zero long is shown as NOP right away and leaves any pending prefix untouched.
         if(value == 0)
         {
            l.Mnemonic = "NOP";
            return l;
         }
         //we test a few special ones first

         //AUGS and AUGD stuff
         uint opcode = value & 0x0F800000;
         // Tests bits 27..23 only, so the condition bits do not matter here; for example
         // 0xFF000001 gives 0x0F000000 and is treated as AUGS.
         switch (opcode)
         {
            case 0x0F000000:
               {
                  _augs = (value & 0x007FFFFF);//lower 23 bits
                  // The payload is shown as it will sit in the final operand, so payload 1
                  // displays as "'AUGS #512"; Mnemonic and Condition stay empty.
                  l.Suffix = "'AUGS #" + sFormatParam(_augs.Value << 9);
                  return l;
               }
            case 0x0F800000:
               {
                  _augd = (value & 0x007FFFFF);//lower 23 bits
                  l.Suffix = "'AUGD #" + sFormatParam(_augd.Value << 9);
                  return l;
               }
         }

         P2Instruction instr = null;

         // The first row whose mask and find value match wins, so the row order in the table
         // decides between overlapping patterns.
         foreach (P2Instruction I in InstructionList)
         {
            if (I.IsMatch(value))
            {
               instr = I;
               break;
            }
         }
         // An unmatched long leaves Condition, Mnemonic, Parameters and Suffix empty.
         if (instr == null)
         {
            return l;
         }
         //extract condition code
         uint if_code = (value & 0xF0000000) >> 28;
         // The top four bits index a 16-entry table: 0x0 gives "_RET_" and 0xF gives an empty
         // condition column.
         l.Condition = Int2Condition[if_code];
         l.Mnemonic = instr.Mnemonic;
         // Operand decoding may consume a pending AUGS or AUGD.
         l.Parameters = DoParam(value, instr.Syntax);
         l.Suffix = DoSuffix(value, instr.Suffix);
         return l;
      }

      /// <summary>
      /// C is read from bit 20 and Z from bit 19; the table's suffix column decides which flag
      /// writes the instruction can show.
      /// </summary>
      private string DoSuffix(uint value, string suffix)
      {
         bool carry = bGet_FlagHigh(value);
         bool zero = bGet_FlagMid(value);
         switch (suffix)
         {
            case "/WC":
               {
                  if (carry == false)
                  {
                     return "";
                  }
                  return "WC";
               }
            case "WZ":
               {
                  if (zero == false)
                  {
                     return "";
                  }
                  return "WZ";
               }
            case "/WCZ":
               {
                  if (carry == true && zero == true)
                  {
                     return "WCZ";
                  }
                  return "";
               }
            // C and Z both set gives "WCZ", C alone "WC", Z alone "WZ", and neither gives an empty
            // suffix.
            case "/WC/WZ/WCZ":
               {
                  if (carry == true && zero == true)
                  {
                     return "WCZ";
                  }
                  if (carry == true && zero == false)
                  {
                     return "WC";
                  }
                  if (zero == false)
                  {
                     return "";
                  }
                  return "WZ";
               }
         }
         // Any suffix text not listed above is returned unchanged.
         return suffix;
      }
      /// <summary>
      /// Chooses the operand layout by the row's syntax text, which must match one of these strings
      /// exactly; any other syntax yields empty operands.
      /// </summary>
      private string DoParam(uint value, string syntax)
      {
         switch (syntax)
         {
            case "D,{#}S":
               return DoParamDis(value);
            case "D,{#}S|D":
               return DoParamDisd(value);
            case "{#}D":
               return DoParamLd(value);
            case "{#!}D":
               return DoParamLxD(value);
            case "D":
               return DoParamD(value);
            case "{#}D,{#}S":
               return DoParamLdis(value);
            case "{#}S":
               return DoParamIs(value);
            case "D,{#}S,#3N":
               return DoParamDisn(value, 3);
            case "D,{#}S,#2N":
               return DoParamDisn(value, 2);
            case "D,{#}S,#1N":
               return DoParamDisn(value, 1);
            // "c" and "z" show a single flag-operation name taken from bits 16..13 or bits 12..9.
            case "c":
               return sGet_cc(value);
            case "z":
               return sGet_zz(value);
            case "c,z":
               return DoParamCz(value);
            case "#{\\}A":
               return DoParamRa(value);
            case "W,#{\\}A":
               return DoParamWra(value);
            case "{#}D,{#}S/P":
               return DoParamLdisp(value);
            case "D,{#}S/P":
               return DoParamDisp(value);
         }
         return "";
      }

      /// <summary>
      /// Bit 19 makes D a literal. With a prefix pending and S immediate, S is formatted through
      /// the 32-bit variant.
      /// </summary>
      private string DoParamLdisp(uint value)
      {
         // With a prefix pending and S immediate, the whole S decode moves to the 32-bit path,
         // which consumes the prefix. The 9-bit path below is reached with S immediate only when
         // no AUGS is pending, so it never reads _augs.
         if (_augs != null && bGet_FlagLow(value))
         {
            return DoParamLdispWithAugS(value);
         }

         StringBuilder s = new StringBuilder();
         bool immediate = bGet_FlagLow(value);
         bool literal = bGet_FlagMid(value);
         uint S = nGet_S(value);
         // D is formatted first, so a pending AUGD can be consumed here.
         s.Append(sGet_D_AugD(value, literal));
         s.Append(", ");
         if (immediate)
         {
            //pure value
            if ((S & 0x0100) == 0)
            {
               // Bit 8 clear means a plain immediate 0..255, written with a single "#".
               s.Append("#");
               //value 0..255
               s.Append(sFormatParam(S));
            }
            else
            {
               // Bit 8 set makes S a pointer expression: bit 7 picks PTRB over PTRA, and bit 6
               // picks the update form over the offset form.
               bool PTR = ((S & 0x80) != 0);//0== PtrA, 1==PtrB
               if ((S & 0x0040) != 0)
               {
                  //is index
                  bool negative = ((S & 0x0010) != 0);
                  int index = (int)S & 0x0F;
                  // The 4-bit step maps so that a positive step runs 1..16. Positive 0 becomes 16,
                  // and negative 3 becomes 16 - 3 = 13.
                  if (negative == false && index == 0)
                  {
                     index = 16;
                  }
                  else if (negative == true)
                  {
                     index = 16 - index;
                  }

                  // Bit 5 set puts the pointer name first ("PTRA++"); clear puts the operator
                  // first ("++PTRA").
                  bool pre = ((S & 0x0020) != 0);
                  if (pre)
                  {
                     s.Append((PTR == true) ? "PTRB" : "PTRA");
                     s.Append((negative == true) ? "--" : "++");
                  }
                  else
                  {
                     s.Append((negative == true) ? "--" : "++");
                     s.Append((PTR == true) ? "PTRB" : "PTRA");
                  }
                  // A step of 1 is left implicit; for example S = 0x141 prints just "++PTRA".
                  if (index != 1)
                  {
                     s.Append(" [");
                     s.Append(sFormatIndex(index));
                     s.Append("]");
                  }
               }
               else
               {
                  // Bits 5..0 form a 6-bit two's-complement offset, for example 63 becomes -1 and
                  // prints "PTRA [-1]", while an offset of 0 prints the bare pointer name.
                  int CON = (int)S & 0x3F;
                  //-32...31
                  //if (S & 0x20)==true -> negative value
                  if (CON > 31)
                  {
                     CON = -(64 - CON);
                  }
                  s.Append((PTR == true) ? "PTRB" : "PTRA");
                  if(CON != 0)
                  {
                     s.Append(" [");
                     s.Append(sFormatIndex(CON));
                     s.Append("]");
                  }
               }
            }
         }
         else
         {
            // When S is not immediate, it is a register address, named when it is 0x1F0 or higher.
            s.Append(sFormatReg(S));
         }
         return s.ToString();
      }
      private string DoParamDisp(uint value)
      {
         // Same decoding as DoParamLdisp, except that D is always shown as a register address and
         // never as a literal.
         if (_augs != null && bGet_FlagLow(value))
         {
            return DoParamDispWithAugS(value);
         }

         StringBuilder s = new StringBuilder();
         bool immediate = bGet_FlagLow(value);
         uint S = nGet_S(value);
         s.Append(sGet_D_AugD(value, false));
         s.Append(", ");
         if (immediate)
         {
            //pure value
            if ((S & 0x0100) == 0)
            {
               s.Append("#");
               //value 0..255
               s.Append(sFormatParam(S));
            }
            else
            {
               bool PTR = ((S & 0x80) != 0);//0== PtrA, 1==PtrB
               if ((S & 0x0040) != 0)
               {
                  //is index
                  bool negative = ((S & 0x0010) != 0);
                  int index = (int)S & 0x0F;
                  if (negative == false && index == 0)
                  {
                     index = 16;
                  }
                  else if (negative == true)
                  {
                     index = 16 - index;
                  }

                  bool pre = ((S & 0x0020) != 0);
                  if (pre)
                  {
                     s.Append((PTR == true) ? "PTRB" : "PTRA");
                     s.Append((negative == true) ? "--" : "++");
                  }
                  else
                  {
                     s.Append((negative == true) ? "--" : "++");
                     s.Append((PTR == true) ? "PTRB" : "PTRA");
                  }
                  if (index != 1)
                  {
                     s.Append(" [");
                     s.Append(sFormatIndex(index));
                     s.Append("]");
                  }
               }
               else
               {
                  int CON = (int)S & 0x3F;
                  //-32...31
                  //if (S & 0x20)==true -> negative value
                  if (CON > 31)
                  {
                     CON = -(64 - CON);
                  }
                  s.Append((PTR == true) ? "PTRB" : "PTRA");
                  if (CON != 0)
                  {
                     s.Append(" [");
                     s.Append(sFormatIndex(CON));
                     s.Append("]");
                  }
               }
            }
         }
         else
         {
            s.Append(sFormatReg(S));
         }
         return s.ToString();
      }

      private string DoParamLdispWithAugS(uint value)
      {
         StringBuilder s = new StringBuilder();
         bool literal = bGet_FlagMid(value);
         // The 9 instruction bits fill bits 8..0, and the 23-bit prefix fills bits 31..9.
         uint S = nGet_S(value) | (_augs.Value << 9);
         // The prefix is cleared before D is formatted, so D can consume only a pending AUGD.
         _augs = null;
         s.Append(sGet_D_AugD(value, literal));
         s.Append(", ");
         //pure value
         if ((S & 0x00800000) == 0)
         {
            // Bit 23 clear means a plain 32-bit immediate, marked with "##".
            s.Append("##");
            //value 0..8388607
            s.Append(sFormatParam(S));
         }
         else
         {
            //check bit 22
            bool PTR = ((S & 0x00400000) != 0);//0== PtrA, 1==PtrB
            // Bit 21 set selects the update form: bit 20 sets the pointer-first order, bit 19
            // gives the sign, and bits 18..0 hold the step.
            if ((S & 0x00200000) != 0)
            {
               //is index
               bool negative = ((S & 0x0080000) != 0);
               int index = (int)S & 0x07FFFF;
               if (negative == true)
               {
                  // A negative step is 0x80000 minus the field; for example 0x7FFFD gives 3.
                  index = 0x080000 - index;
               }

               bool pre = ((S & 0x0100000) != 0);
               if (pre)
               {
                  s.Append((PTR == true) ? "PTRB" : "PTRA");
                  s.Append((negative == true) ? "--" : "++");
               }
               else
               {
                  s.Append((negative == true) ? "--" : "++");
                  s.Append((PTR == true) ? "PTRB" : "PTRA");
               }
               if (index != 1)
               {
                  s.Append(" [");
                  s.Append("##");
                  s.Append(sFormatIndex(index));
                  s.Append("]");
               }
            }
            else
            {
               // Bits 19..0 form a 20-bit two's-complement offset, for example 0xFFFFF becomes -1.
               int CON = (int)S & 0x0FFFFF;
               //-524288...524287
               //if(S & 0x080000)==true -> negative value
               if (CON > 0x07FFFF)
               {
                  CON = -(0x100000 - CON);
               }
               s.Append((PTR == true) ? "PTRB" : "PTRA");
               if (CON != 0)
               {
                  s.Append(" [");
                  s.Append("##");
                  s.Append(sFormatIndex(CON));
                  s.Append("]");
               }
            }
         }
         return s.ToString();
      }

      private string DoParamDispWithAugS(uint value)
      {
         StringBuilder s = new StringBuilder();
         // Decodes exactly as DoParamLdispWithAugS, but D is always a register address.
         uint S = nGet_S(value) | (_augs.Value << 9);
         _augs = null;
         s.Append(sGet_D_AugD(value, false));
         s.Append(", ");
         //pure value
         if ((S & 0x00800000) == 0)
         {
            s.Append("##");
            //value 0..8388607
            s.Append(sFormatParam(S));
         }
         else
         {
            //check bit 22
            bool PTR = ((S & 0x00400000) != 0);//0== PtrA, 1==PtrB
            if ((S & 0x00200000) != 0)
            {
               //is index
               bool negative = ((S & 0x0080000) != 0);
               int index = (int)S & 0x07FFFF;
               if (negative == true)
               {
                  index = 0x080000 - index;
               }

               bool pre = ((S & 0x0100000) != 0);
               if (pre)
               {
                  s.Append((PTR == true) ? "PTRB" : "PTRA");
                  s.Append((negative == true) ? "--" : "++");
               }
               else
               {
                  s.Append((negative == true) ? "--" : "++");
                  s.Append((PTR == true) ? "PTRB" : "PTRA");
               }
               if (index != 1)
               {
                  s.Append(" [");
                  s.Append("##");
                  s.Append(sFormatIndex(index));
                  s.Append("]");
               }
            }
            else
            {
               int CON = (int)S & 0x0FFFFF;
               //-524288...524287
               //if(S & 0x080000)==true -> negative value
               if (CON > 0x07FFFF)
               {
                  CON = -(0x100000 - CON);
               }
               s.Append((PTR == true) ? "PTRB" : "PTRA");
               if (CON != 0)
               {
                  s.Append(" [");
                  s.Append("##");
                  s.Append(sFormatIndex(CON));
                  s.Append("]");
               }
            }
         }
         return s.ToString();
      }

      private string DoParamWra(uint value)
      {
         StringBuilder s = new StringBuilder();
         uint W = nGet_W(value);
         // W (bits 22..21) picks one of the four parenthesised pointer names.
         s.Append(Int2Register[W]);
         s.Append(", ");
         bool relative = bGet_R(value);
         uint A = nGet_A(value);
         s.Append("#");
         // A backslash marks an absolute address (R bit clear). For example, A = 8 prints "#\8"
         // when absolute and "#8" when relative.
         if (relative == false)
         {
            s.Append(@"\");
         }
         s.Append(sFormatParam(A));
         return s.ToString();
      }
      /// <summary>
      /// Prints only the 20-bit address, in the same "#" or "#\" form as DoParamWra.
      /// </summary>
      private string DoParamRa(uint value)
      {
         StringBuilder s = new StringBuilder();
         bool relative = bGet_R(value);
         uint A = nGet_A(value);
         s.Append("#");
         if (relative == false)
         {
            s.Append(@"\");
         }
         s.Append(sFormatParam(A));
         return s.ToString();
      }
      /// <summary>
      /// Prints both flag operations as "c, z", with c from bits 16..13 and z from bits 12..9.
      /// </summary>
      private string DoParamCz(uint value)
      {
         StringBuilder c = new StringBuilder();
         c.Append(sGet_cc(value));
         c.Append(", ");
         c.Append(sGet_zz(value));
         return c.ToString();
      }
      /// <summary>
      /// S alone; bit 18 makes it immediate, which lets it consume a pending AUGS.
      /// </summary>
      private string DoParamIs(uint value)
      {
         StringBuilder s = new StringBuilder();
         bool immediate = bGet_FlagLow(value);
         s.Append(sGet_S_AugS(value, immediate));
         return s.ToString();
      }
      /// <summary>
      /// Appends D, S and a small N field; for width 3 with bits 21..19 = 101, it ends in ", #5".
      /// </summary>
      private string DoParamDisn(uint value, int numofN)
      {
         StringBuilder s = new StringBuilder();
         bool immediate = bGet_FlagLow(value);
         s.Append(sGet_D_AugD(value, false));
         s.Append(", ");
         s.Append(sGet_S_AugS(value, immediate));
         s.Append(", #");
         s.Append(nGet_N(value, numofN));
         return s.ToString();
      }
      private string DoParamDis(uint value)
      {
         StringBuilder s = new StringBuilder();
         bool immediate = bGet_FlagLow(value);
         s.Append(sGet_D_AugD(value, false));
         s.Append(", ");
         s.Append(sGet_S_AugS(value, immediate));
         return s.ToString();
      }
      /// <summary>
      /// When D and S render to the same text, the operand is printed once. Register 5 in both
      /// fields prints "5", but immediate S prints "#5" and keeps both operands.
      /// </summary>
      private string DoParamDisd(uint value)
      {
         StringBuilder s = new StringBuilder();
         bool immediate = bGet_FlagLow(value);
         string D = sGet_D_AugD(value, false);
         string S = sGet_S_AugS(value, immediate);
         s.Append(D);
         if (D == S)
         {
            return s.ToString();
         }
         s.Append(", ");
         s.Append(S);
         return s.ToString();
      }
      /// <summary>
      /// D is literal when bit 18 is set.
      /// </summary>
      private string DoParamLd(uint value)
      {
         StringBuilder s = new StringBuilder();
         bool literal = bGet_FlagLow(value);
         s.Append(sGet_D_AugD(value, literal));
         return s.ToString();
      }
      /// <summary>
      /// D is literal when bit 19 is set.
      /// </summary>
      private string DoParamLxD(uint value)
      {
         StringBuilder s = new StringBuilder();
         bool literal = bGet_FlagMid(value);
         s.Append(sGet_D_AugD(value, literal));
         return s.ToString();
      }

      private string DoParamD(uint value)
      {
         StringBuilder s = new StringBuilder();
         s.Append(sGet_D_AugD(value, false));
         return s.ToString();
      }

      /// <summary>
      /// D is literal via bit 19 and S is immediate via bit 18; D is formatted first, so each can
      /// consume its own prefix.
      /// </summary>
      private string DoParamLdis(uint value)
      {
         StringBuilder s = new StringBuilder();
         bool immediate = bGet_FlagLow(value);
         bool literal = bGet_FlagMid(value);
         s.Append(sGet_D_AugD(value, literal));
         s.Append(", ");
         s.Append(sGet_S_AugS(value, immediate));
         return s.ToString();
      }

      /// <summary>
      /// Bit 18, the immediate flag for S.
      /// </summary>
      private bool bGet_FlagLow(uint value)
      {
         return ((value & 0x00040000) != 0);
      }
      /// <summary>
      /// Bit 19, read as Z in DoSuffix and as the literal flag for D elsewhere.
      /// </summary>
      private bool bGet_FlagMid(uint value)
      {
         return ((value & 0x00080000) != 0);
      }
      /// <summary>
      /// Bit 20, read as C in DoSuffix.
      /// </summary>
      private bool bGet_FlagHigh(uint value)
      {
         return ((value & 0x00100000) != 0);
      }
      /// <summary>
      /// Also bit 20, the same bit as bGet_FlagHigh, used here as the relative-address flag.
      /// </summary>
      private bool bGet_R(uint value)
      {
         return ((value & 0x00100000) != 0);
      }
      /// <summary>
      /// Takes 1, 2 or 3 bits starting at bit 19 and shifts them down; any other width returns 0.
      /// </summary>
      private uint nGet_N(uint value, int numOfN)
      {
         uint s = 0;
         switch (numOfN)
         {
            case 1:
               s = (value & 0x00080000);
               break;
            case 2:
               s = (value & 0x00180000);
               break;
            case 3:
               s = (value & 0x00380000);
               break;
         }
         return s >> 19;
      }
      /// <summary>
      /// The low 20 bits, 0..1048575.
      /// </summary>
      private uint nGet_A(uint value)
      {
         return (value & 0x000FFFFF);
      }
      /// <summary>
      /// Bits 17..9, giving 0..511.
      /// </summary>
      private uint nGet_D(uint value)
      {
         return (value & 0x0003FE00) >> 9;
      }
      /// <summary>
      /// Bits 22..21, giving 0..3.
      /// </summary>
      private uint nGet_W(uint value)
      {
         return (value & 0x00600000) >> 21;
      }
      /// <summary>
      /// Bits 8..0, giving 0..511.
      /// </summary>
      private uint nGet_S(uint value)
      {
         return (value & 0x000001FF);
      }
      private string sGet_cc(uint value)
      {
         uint cc = (value & 0x0001E000) >> 13;
         return Int2Carryzero[cc];
      }
      /// <summary>
      /// Bits 12..9, the same bits as the low four bits of D.
      /// </summary>
      private string sGet_zz(uint value)
      {
         uint zz = (value & 0x00001E00) >> 9;
         return Int2Carryzero[zz];
      }

      /// <summary>
      /// A literal D gets "#", and with a pending AUGD it becomes "##" with the payload above bit
      /// 8. For example, payload 1 with D = 5 gives 512 | 5 = 517 and prints "##517"; the prefix is
      /// then cleared. A register D leaves the prefix pending.
      /// </summary>
      private string sGet_D_AugD(uint value, bool literal)
      {
         StringBuilder s = new StringBuilder();
         uint D = nGet_D(value);
         if (literal == true)
         {
            s.Append("#");
            if (_augd != null)
            {
               D |= (_augd.Value << 9);
               _augd = null;
               s.Append("#");
            }
            s.Append(sFormatParam(D));
         }
         else
         {
            s.Append(sFormatReg(D));
         }
         return s.ToString();
      }
      /// <summary>
      /// Mirrors sGet_D_AugD for S: an immediate S consumes a pending AUGS, while a register S
      /// leaves it pending.
      /// </summary>
      private string sGet_S_AugS(uint value, bool immediate)
      {
         StringBuilder s = new StringBuilder();
         uint S = nGet_S(value);
         if (immediate == true)
         {
            s.Append("#");
            if (_augs != null)
            {
               S |= (_augs.Value << 9);
               _augs = null;
               s.Append("#");
            }
            s.Append(sFormatParam(S));
         }
         else
         {
            s.Append(sFormatReg(S));
         }
         return s.ToString();
      }
      /// <summary>
      /// Addresses below 0x1F0 print as decimal numbers; 0x1F0..0x1FF print as names from
      /// Int2SpecialReg.
      /// </summary>
      private string sFormatReg(uint value)
      {
         if (value < 0x1F0)//496
         {
            return sFormatParam(value);
         }
         return Int2SpecialReg[value - 0x1F0];
      }
      /// <summary>
      /// Prints plain unsigned decimal with no padding.
      /// </summary>
      private string sFormatParam(uint value)
      {
         return value.ToString("D");

      }
      /// <summary>
      /// Prints signed decimal, so negative offsets keep their minus sign.
      /// </summary>
      private string sFormatIndex(int value)
      {
         return value.ToString("D");

      }
   }

}
