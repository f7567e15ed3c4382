/*
 * Builds throwaway skin folders and info.xml files under the program's startup Skins folder, then
 * constructs Skin objects and checks their author, description, image lists and GetPath results.
 * The helpers share one path scheme, so the expected paths match what the tests lay out on disk.
 * xUnit creates a new instance for each test and calls Dispose after it, which deletes the whole
 * Skins tree so no test sees another's files.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace ViStartSkinManager.Tests
{
	/// <summary>
	/// Makes skins under the test program's own Skins folder and removes them after each test;
	/// one class, so no two tests share that folder at once.
	/// </summary>
	public class SkinTests : IDisposable
	{
		/// <summary>
		/// Runs the in-process xUnit console runner so the test assembly can run as an exe,
		/// blocking on its task and returning its exit code.
		/// </summary>
		public static int Main(string[] args)
		{
			return new Xunit.Runner.InProc.SystemConsole.ConsoleRunner(args).EntryPoint().GetAwaiter().GetResult();
		}

		public void Dispose()
		{
			// The recursive delete also removes base skins such as Base, Hover and ViStart Beta 6
			// that a test made beside the skin under test.
			Directory.Delete(Path.Combine(Application.StartupPath, "Skins"), true);
		}

		private static string Folder(string skin, string folder)
		{
			// An empty folder gives a path ending in a backslash, and WriteInfo passes "info.xml"
			// as the folder to get the file path itself.
			return Application.StartupPath + "\\Skins\\" + skin + "\\" + folder;
		}

		private static void Make(string skin, string folder, params string[] names)
		{
			Directory.CreateDirectory(Folder(skin, folder));
			foreach (string name in names)
			{
				// Empty files are enough because the tests check only names and paths.
				File.WriteAllText(Path.Combine(Folder(skin, folder), name), "");
			}
		}

		private static void WriteInfo(string skin, string elements)
		{
			Directory.CreateDirectory(Folder(skin, ""));
			File.WriteAllText(Folder(skin, "info.xml"), "<info>" + elements + "</info>");
		}

		private static string[] Numbered(int count)
		{
			string[] names = new string[count];
			for (int i = 0; i < count; i++)
			{
				// For example, Numbered(3) yields n0.png, n1.png and n2.png.
				names[i] = "n" + i + ".png";
			}
			return names;
		}

		private static string Stored(string skin, string folder, string name)
		{
			// Lower-cased because the tests expect Skin to store lower-case paths, so "B.png" made
			// on disk is expected as "...\b.png".
			return Path.Combine(Folder(skin, folder), name).ToLower();
		}

		[Fact]
		public void InfoComesFromInfoXmlOrDefaults()
		{
			WriteInfo("Blue", "<author>Ann</author><description>Calm blue</description>");

			Assert.Equal("Ann", new Skin("Blue").Author);
			Assert.Equal("Calm blue", new Skin("Blue").Description);
			// Plain has no info.xml, so its Author is expected as "<not found>" while its
			// Description is expected as "".
			Assert.Equal("<not found>", new Skin("Plain").Author);
			Assert.Equal("", new Skin("Plain").Description);
		}

		[Fact]
		public void FewerThanEightResourcesAreFilledFromTheBase()
		{
			Make("Blue", "resources", "a.png", "B.png");
			WriteInfo("Blue", "<resourcesbase>Base</resourcesbase>");
			Make("Base", "resources", Numbered(8));

			Skin skin = new Skin("Blue");

			// Two own images plus eight from Base make 10.
			Assert.Equal(10, skin.Resources.Count);
			Assert.Equal(Stored("Blue", "resources", "a.png"), skin.Resources[0]);
			Assert.Equal(Stored("Blue", "resources", "b.png"), skin.Resources[1]);
			Assert.Contains(Stored("Base", "resources", "n7.png"), skin.Resources.ToArray());
		}

		[Fact]
		public void FewerThanFifteenRolloverImagesAreFilledFromTheRolloverBase()
		{
			// Eight own resources, so no resources base is needed.
			Make("Blue", "resources", Numbered(8));
			Make("Blue", "rollover", "a.png");
			WriteInfo("Blue", "<rolloverbase>Hover</rolloverbase>");
			Make("Hover", "rollover", Numbered(15));

			Skin skin = new Skin("Blue");

			// One own image plus fifteen from Hover make 16.
			Assert.Equal(16, skin.Rollover.Count);
			Assert.Equal(Stored("Blue", "rollover", "a.png"), skin.Rollover[0]);
			Assert.Contains(Stored("Hover", "rollover", "n14.png"), skin.Rollover.ToArray());
		}

		[Fact]
		public void WithoutFoldersOrInstalledBasesImagesComeFromTheDefaultSkin()
		{
			WriteInfo("Blue", "<author>Ann</author>");
			WriteInfo("Red", "<resourcesbase>Gone</resourcesbase><rolloverbase>Gone</rolloverbase>");
			Make("Green", "resources", "a.png");
			Make("Green", "rollover", "a.png");
			WriteInfo("Green", "<resourcesbase>Gone</resourcesbase><rolloverbase>Gone</rolloverbase>");
			Make("ViStart Beta 6", "resources", Numbered(3));
			Make("ViStart Beta 6", "rollover", Numbered(2));

			foreach (string name in new string[] { "Blue", "Red" })
			{
				Skin skin = new Skin(name);

				// Blue names no base, and Red names the missing skin "Gone", so both are expected
				// to take the default skin's 3 and 2 images.
				Assert.Equal(3, skin.Resources.Count);
				Assert.Equal(2, skin.Rollover.Count);
			}
			// Green has one own image plus the default's 3 resources and 2 rollover images, giving
			// 4 and 3.
			Assert.Equal(4, new Skin("Green").Resources.Count);
			Assert.Equal(3, new Skin("Green").Rollover.Count);
		}

		[Fact]
		public void WithoutBaseOrDefaultTheConstructorStopsBeforeRollover()
		{
			Make("Blue", "resources", "a.png");
			Make("Blue", "rollover", "a.png");

			Skin skin = new Skin("Blue");

			// With no base and no default skin, the own resource is kept but the rollover list is
			// expected empty.
			Assert.Single(skin.Resources);
			Assert.Empty(skin.Rollover);
		}

		[Fact]
		public void OwnImageWinsOverTheBaseImageOfTheSameName()
		{
			Make("Blue", "resources", "Start.png");
			Make("Blue", "rollover", "Start.png");
			WriteInfo("Blue", "<resourcesbase>Base</resourcesbase><rolloverbase>Base</rolloverbase>");
			Make("Base", "resources", "start.png", "menu.png");
			Make("Base", "rollover", "start.png", "menu.png");

			Skin skin = new Skin("Blue");

			// Start.png and start.png count once, the own one winning, plus menu.png from Base
			// gives 2.
			Assert.Equal(2, skin.Resources.Count);
			Assert.Equal(Stored("Blue", "resources", "start.png"), skin.GetPath("start.png", "resources"));
			Assert.Equal(2, skin.Rollover.Count);
			Assert.Equal(Stored("Blue", "rollover", "start.png"), skin.GetPath("start.png", "rollover"));
		}

		[Fact]
		public void GetPathGivesEmptyForUnknownNamesAndFolders()
		{
			Make("Blue", "resources", Numbered(8));

			Skin skin = new Skin("Blue");

			Assert.Equal(Stored("Blue", "resources", "n3.png"), skin.GetPath("n3.png", "resources"));
			// Both an unknown name and a folder other than resources or rollover give "".
			Assert.Equal("", skin.GetPath("none.png", "resources"));
			Assert.Equal("", skin.GetPath("n3.png", "images"));
		}
	}
}
