using SharpDX.DirectInput;
using System;
using System.IO;
using QuickEscaper3.Game.Input;

namespace QuickEscaper3.Game.Config
{
	/// <summary>
	/// Key bindings are kept in config.txt as one Key name per line, in UseKeyButton enum order.
	/// </summary>
	internal static class ConfigData
	{
		private const string path = "config.txt";

		public static void Load()
		{
			// With no file, the current bindings are kept.
			if (!File.Exists(path))
			{
				return;
			}
			using (StreamReader streamReader = new StreamReader(path))
			{
				foreach (UseKeyButton value in EnumHelper.GetValues<UseKeyButton>())
				{
					// Lines map to buttons by position. Reordering or adding a UseKeyButton shifts
					// which line belongs to which button. A missing line or an unknown key name keeps
					// the current binding.
					Key key;
					if (Enum.TryParse(streamReader.ReadLine(), out key))
					{
						UseKeyButtonEx.GetAtt(value).NowKey = key;
					}
				}
			}
		}

		public static void Save()
		{
			// Overwrites the file in the same order Load reads it.
			using (StreamWriter streamWriter = new StreamWriter(path))
			{
				foreach (UseKeyButton value in EnumHelper.GetValues<UseKeyButton>())
				{
					streamWriter.WriteLine(UseKeyButtonEx.GetAtt(value).NowKey);
				}
			}
		}
	}
}
