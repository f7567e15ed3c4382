using System;

namespace ViStartSkinManager.Example
{
	/// <summary>
	/// Example.exe &lt;skin&gt; [file name]: prints a skin's info, its image paths and, when a file
	/// name is given, where GetPath finds it. Skins are read from the Skins folder beside the exe.
	/// </summary>
	public class Program
	{
		public static void Main(string[] args)
		{
			Skin skin = new Skin(args[0]);
			Console.WriteLine("Author: " + skin.Author);
			Console.WriteLine("Description: " + skin.Description);
			foreach(string file in skin.Resources)
			{
				Console.WriteLine("resources: " + file);
			}
			foreach(string file in skin.Rollover)
			{
				Console.WriteLine("rollover: " + file);
			}
			if (args.Length > 1)
			{
				Console.WriteLine("GetPath resources: " + skin.GetPath(args[1], "resources"));
				Console.WriteLine("GetPath rollover: " + skin.GetPath(args[1], "rollover"));
			}
		}
	}
}
