/*
 * Runs a native check through the leclchad entry point of letclehad.dll, passing the workspace
 * value RepAppli.Wks and the path from MoteurPrive.FicRSFIntermediaire, and returns true only when
 * that call returns 0. On a nonzero return or any exception, it builds a message from encoded
 * texts decoded by TextCodec.ac, shows it in a warning box and returns false. The helper methods
 * wrap concatenation, newline lookup, exception message access and MessageBox.Show on object-typed
 * values. There are no fields, so calls share no state.
 */
namespace PreflightChecks
{
  using System;
  using System.Runtime.CompilerServices;
  using System.Runtime.InteropServices;
  using System.Runtime.Remoting;
  using System.Windows.Forms;
  using Quatevia.Pmsi.Paprica.Metier.Prive;
  using Quatevia.Pmsi.Paprica.Metier;

  ///<summary>
  /// <para>Série des dll utilisées</para>
  ///</summary>
  internal class ConnectionValidator
  {
	/// <summary>
	/// A return of 0 means success; any other value is shown to the user as a code.
	/// </summary>
	[DllImport("letclehad.dll", EntryPoint = "leclchad", CallingConvention = CallingConvention.Cdecl)]
	private static extern int LeclChad(string p0, string p1);

	[MethodImpl(MethodImplOptions.NoInlining)]
	public ConnectionValidator()
	{
	}

	static ConnectionValidator()
	{
	}

      [MethodImpl(MethodImplOptions.NoInlining)]
	 public  static bool CheckConnection()
	  {
		  string sMessage = default(string);
		  // _Faux is the value returned, while Resultat only records the zero test.
		  bool _Faux=default(bool);
		  bool Resultat=false;
		
		try
		{
			// If the intermediate file value is not a string, the cast throws and the catch shows
			// the error dialog instead.
			int iRetour = LeclChad(RepAppli.Wks, (string)GetIntermediateFile());
			
			Resultat = iRetour==0;
			if(Resultat)
			{
				_Faux = true;
			}
			else
			{
				sMessage = TextCodec.ac("UAByAG8AYgBsAOgAbQBlACAAbABvAHIAcwAgAGQAZQAgAGwAJwBhAHAAcABlAGwAIABkAGUAIABsAGEAIABkAGwAbAAgAGQAZQAgAGMAbwBuAHQAcgD0AGwAZQAgAGQAZQBzACAAZgBhAGMAdAB1AHIAZQBzAC4AIAA=");
				// The return code is appended last, so a return of 3 shows both texts followed by
				// "3".
				sMessage = (string)ConcatThree(sMessage,TextCodec.ac("TABlACAAYwBvAGQAZQAgAHIAZQB0AG8AdQByACAAZABlACAAbABhACAAZgBvAG4AYwB0AGkAbwBuACAAZQBzAHQAIAA6ACAA"),iRetour);
				ShowMessage(sMessage,TextCodec.ac("UABBAFAAUgBJAEMAQQAgAC0AIABBAG4AbwBuAHkAbQBpAHMAYQB0AGkAbwBuACAAZABlAHMAIABmAGEAYwB0AHUAcgBlAHMA"),MessageBoxButtons.OK,MessageBoxIcon.Warning);
				_Faux = false;
			}
		}
		catch(Exception exception)
		{
			string text=TextCodec.ac("VQBuAGUAIABlAHIAcgBlAHUAcgAgAHMAJwBlAHMAdAAgAHAAcgBvAGQAdQBpAHQAZQAgAGwAbwByAHMAIABkAHUAIAB0AHIAYQBpAHQAZQBtAGUAbgB0ACAAaQBuAHQAZQByAG0A6QBkAGkAYQByAGUAIABkAGUAcwAgAGYAYQBjAHQAdQByAGUAcwAgAC4AIAA=");
			text = (string)ConcatStrings(text,TextCodec.ac("TAAnAGUAcgByAGUAdQByACAAZQBzAHQAIABsAGEAIABzAHUAaQB2AGEAbgB0AGUAIAA6ACAA"));
			// Two newlines put the exception message after a blank line.
			text = (string)ConcatParts(text,GetNewLine(),GetNewLine(),GetExceptionMessage(exception));
		    ShowMessage(text,TextCodec.ac("UABBAFAAUgBJAEMAQQAgAC0AIABBAHAAcABlAGwAIADgACAAbABhACAAZABsAGwAIABsAGUAYwBsAGMAaABhAGQA"),MessageBoxButtons.OK,MessageBoxIcon.Warning);
			_Faux = false;
		}
		return _Faux;
	}

	[MethodImpl(MethodImplOptions.NoInlining)] 
	 internal static object GetIntermediateFile()
	{
		return MoteurPrive.FicRSFIntermediaire;
	}

	[MethodImpl(MethodImplOptions.NoInlining)] 
	 internal static object ConcatThree(object first, object second, object third)
	{
		// string.Concat turns null parts into empty text.
		return string.Concat(RuntimeHelpers.GetObjectValue(first), second, third);
	}
	
	[MethodImpl(MethodImplOptions.NoInlining)] 
	 internal static DialogResult ShowMessage(object text, object caption, MessageBoxButtons buttons, MessageBoxIcon icon)
	{
		return MessageBox.Show((string)text, (string)caption, buttons, icon);
	}
	
	[MethodImpl(MethodImplOptions.NoInlining)] 
	 internal static object ConcatStrings(object first, object second)
	{
		return (string)first + (string)second;
	}
	
	[MethodImpl(MethodImplOptions.NoInlining)] 
	 internal static object GetNewLine()
	{
		return Environment.NewLine;
	}
	
	[MethodImpl(MethodImplOptions.NoInlining)] 
	 internal static object GetExceptionMessage(object exception)
	{
		return ((Exception)exception).Message;
	}
	
	[MethodImpl(MethodImplOptions.NoInlining)] 
	 internal static object ConcatParts(object first, object second, object third, object fourth)
	{
		// Each part must be a string or null, or the cast throws InvalidCastException.
		return (string)first + (string)second + (string)third + (string)fourth;
	}
  }
}
