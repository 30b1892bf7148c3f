using Borland.Vcl;
using Borland.Vcl.Units;
namespace MemIni.Units
{
	/// <summary>
	/// Unit class: the static constructor runs the class constructors of the units it depends on
	/// first, then its own Initialize.
	/// </summary>
	public sealed class MemIni
	{
		static MemIni()
		{
			global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Borland.Delphi.Units.System).TypeHandle);
			global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Borland.Vcl.Units.SysUtils).TypeHandle);
			global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Borland.Vcl.Units.Classes).TypeHandle);
			global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Borland.Vcl.Units.IniFiles).TypeHandle);
			
			Initialize();
			
		}
		
		/// <summary>
		/// Skip-table search for pat in Text; returns the 1-based start of the first match, 1 for
		/// an empty or null pat, 0 when there is none.
		/// </summary>
		public static int SearchBM(
			string pat,
			string Text
		)
		{
			int Result;
			int N;
			int J;
			int P;
			int TextLen;
			// Skip table indexed by the low 8 bits of a character, so different characters that
			// share a low byte share a slot.
			int[] dx = new int[256];
			bool Ddone;
			Result = 0;
			N = pat?.Length ?? 0;
			if (N == 0)
			{
				Result = 1;
				Ddone = true;
			} // if
			else
				Ddone = false;
			
			J = 0;
			do
			{
				dx[J] = N;
				J = J + 1;
			} while (!(J == 256));
			P = 1;
			int tmp0 = N - 1;
			J = P;
			if (tmp0 >= J)
			{
				tmp0 = tmp0 + 1;
				do
				{
					// Each pattern character except the last maps to its distance from the pattern
					// end; e.g. with "abc", 'a' gets 2 and 'b' gets 1, and any other character
					// shifts by 3.
					dx[unchecked(pat[J - 1]) & 0xFF] = N - J;
					J = J + 1;
				} while (!(J == tmp0));
			}
			
			J = N;
			TextLen = Text?.Length ?? 0;
			while (!(Ddone)
			&& J <= TextLen)
			{
				// J is the 1-based text position aligned with the last pattern character; the
				// compare runs right to left.
				P = J;
				int tmp1 = N;
				if (tmp1 >= 1)
				{
					do
					{
						if (Text[P - 1] != pat[tmp1 - 1])
						{
							// A value of -1 marks a mismatch, so the check below sees only a full
							// match as zero.
							tmp1 = -1;
						} // if
						else
						{
							tmp1 = tmp1 - 1;
							P = P - 1;
						} // else
					} while (!(tmp1 <= 0));
				} // if
				
				if (tmp1 == 0)
				{
					// After a full match P sits one before the match start.
					Result = P + 1;
					Ddone = true;
				} // if: exit while loop
				
				// The shift comes from the text character under the pattern's last position.
				J = J + dx[unchecked(Text[J - 1]) & 0xFF];
			} // while: more loop iterations to go
			
			return Result;
		} // function SearchBM
		
		
		/// <summary>
		/// Returns the 1-based start of the N-th word, or the string length when there are fewer
		/// than N words.
		/// </summary>
		internal static int FindWordStart([System.Runtime.InteropServices.In] int N, [System.Runtime.InteropServices.In] string S, [System.Runtime.InteropServices.In] byte[] WordDelims)
		{
			int Result;
			int NumFound;
			int I;
			NumFound = 0;
			I = 1;
			Result = (S?.Length ?? 0);
			while (I <= (S?.Length ?? 0)
			&& NumFound != N)
			{
				while (I <= (S?.Length ?? 0)
				&& global::Borland.Delphi.Units.System.ElementInSet(WordDelims, unchecked(S[I - 1]), 32))
				{
					I = I + 1;
				} // while: more loop iterations to go
				
				if (I <= (S?.Length ?? 0))
					NumFound = NumFound + 1;
				
				if (NumFound != N)
				{
					while (I <= (S?.Length ?? 0)
					&& !global::Borland.Delphi.Units.System.ElementInSet(WordDelims, unchecked(S[I - 1]), 32))
					{
						I = I + 1;
					} // while: more loop iterations to go
					
				} // if
				else
					Result = I;
				
			} // while: more loop iterations to go
			
			return Result;
		} // function FindWordStart
		
		
		internal static string ExtractWord(int N, [System.Runtime.InteropServices.In] string S, [System.Runtime.InteropServices.In] byte[] WordDelims)
		{
			string Result;
			int I;
			int I2;
			int tmp2;
			I = FindWordStart(N, S, WordDelims);
			// Also yields an empty result when the word starts at the last character.
			if (I != 0
			&& I != (S?.Length ?? 0))
			{
				I2 = I;
				while (I <= (S?.Length ?? 0)
				&& !global::Borland.Delphi.Units.System.ElementInSet(WordDelims, unchecked(S[I - 1]), 32))
				{
					I = I + 1;
				} // while: more loop iterations to go
				
				tmp2 = I - I2;
				Result = (tmp2 <= 0) ? "" : global::Borland.Delphi.Units.System.Copy(S, I2, tmp2);
			} // if
			else
				Result = "";
			
			return Result;
		} // function ExtractWord
		
		
		public static string ExtractTranslation([System.Runtime.InteropServices.In] string AStrRec, [System.Runtime.InteropServices.In] byte ADelim, [System.Runtime.InteropServices.In] int ALangID)
		{
			string Result;
			// The translation for language ALangID is field ALangID, so language 0 is the first
			// field (the key); an empty field stays empty rather than giving the next one.
			string[] Fields = (AStrRec ?? "").Split((char)ADelim);
			Result = ALangID >= 0 && ALangID < Fields.Length ? Fields[ALangID] : "";
			return Result;
		} // function ExtractTranslation
		
		public static void Initialize()
		{
		}
		
	} // class MemIni
} // namespace
