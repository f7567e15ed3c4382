/*
 * Collects the PNG file paths that make up a named skin under the Skins folder beside the
 * executable, kept in a resources list and a rollover list, and reads optional author and
 * description text from the skin's info.xml. The constructor does all the gathering. Each list
 * takes the skin's own files first. When that folder is missing or holds too few files, the list
 * is topped up from a base skin named in info.xml, or else from the default skin folder. GetPath
 * then finds one file by name in either list, so it relies on that order to prefer the skin's own
 * files.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Collections;

namespace ViStartSkinManager
{
	public class Skin
	{
		/// <summary>
		/// Null when the skin has no info.xml, so Author and Description check it before use.
		/// </summary>
		private InfoReader _infoReader;
		/// <summary>
		/// Lowercased full paths of resource PNGs, with the skin's own entries ahead of any filled
		/// in from a base skin.
		/// </summary>
		private ArrayList _resources;
		/// <summary>
		/// Lowercased full paths of rollover PNGs, in the same own-first order as the resources
		/// list.
		/// </summary>
		private ArrayList _rollover;

		public ArrayList Rollover
		{
			get
			{
				return _rollover;
			}
		}

		public ArrayList Resources
		{
			get
			{
				return _resources;
			}
		}

		public string Author
		{
			get
			{
				// Falls back to a placeholder text when no info.xml was found, whereas Description
				// falls back to an empty string.
				if (_infoReader == null)
				{
					return "<not found>";
				}
				else
				{
					return _infoReader.Author;
				}
			}
		}

		public string Description
		{
			get
			{
				if (_infoReader == null)
				{
					return "";
				}
				else
				{
					return _infoReader.Description;
				}
			}
		}

		/// <summary>
		/// If info.xml names no installed base and the default skin folder is absent, this returns early;
		/// returning during the resources step leaves Rollover empty too.
		/// </summary>
		public Skin(string skinname)
		{
			_resources = new ArrayList();
			_rollover = new ArrayList();

			// Every skin, whether base or default, is looked up as a subfolder of Skins in the
			// application's startup folder.
			string skinFolder	= Application.StartupPath +"\\Skins\\"+ skinname;

			// look for info
			string infoFile = skinFolder + "\\info.xml";
			if (File.Exists(infoFile))
			{
				_infoReader =  new InfoReader(infoFile);
			}

			// Check if skin is complete
			if(Directory.Exists(skinFolder + "\\resources"))
			{
				foreach(string resourcesfile in Directory.GetFiles(skinFolder + "\\resources", "*.png"))
				{
					_resources.Add(resourcesfile.ToLower());
				}

				// A skin with fewer than 8 of its own PNGs gets its missing names filled from a
				// base. For example, a skin holding a.png plus four others, with a base holding
				// a.png and b.png, gains only the base's b.png and ends with 6 entries.
				if (_resources.Count < 8)
				{
					if (_infoReader != null && _infoReader.ResourcesBase != "" && Directory.Exists(Application.StartupPath + "\\Skins\\"+ _infoReader.ResourcesBase + "\\resources"))
					{
						foreach(string resourcesfile in Directory.GetFiles(Application.StartupPath + "\\Skins\\"+ _infoReader.ResourcesBase + "\\resources", "*.png"))
						{
							FileInfo baseFile = new FileInfo(resourcesfile);
							// The base file is skipped when the skin's own folder already has a
							// file of the same name. The candidate path is rebuilt under the skin
							// folder and lowercased to match how the skin's own paths were stored.
							if (!_resources.Contains(Path.Combine(skinFolder + "\\resources", baseFile.Name).ToLower()))
							{
								_resources.Add(resourcesfile.ToLower());
							}
						}
					}
					else 
					{
						if (Directory.Exists(Application.StartupPath + "\\Skins\\ViStart Beta 6"))
						{
							foreach(string resourcesfile in Directory.GetFiles(Application.StartupPath + "\\Skins\\ViStart Beta 6\\resources\\", "*.png"))
							{
								FileInfo baseFile = new FileInfo(resourcesfile);
								if (!_resources.Contains(Path.Combine(skinFolder + "\\resources", baseFile.Name).ToLower()))
								{
									_resources.Add(resourcesfile.ToLower());
								}
							}
						}
						else 
						{
							return;
						}
					}
				}
			}
			else
			{
				// With no resources folder of its own, the skin takes every base PNG without
				// filtering, since it has no files of its own to take precedence.
				if (_infoReader != null && _infoReader.ResourcesBase != "" && Directory.Exists(Application.StartupPath + "\\Skins\\"+ _infoReader.ResourcesBase + "\\resources"))
				{
					foreach(string resourcesfile in Directory.GetFiles(Application.StartupPath + "\\Skins\\"+ _infoReader.ResourcesBase + "\\resources", "*.png"))
					{
						_resources.Add(resourcesfile.ToLower());
					}
				}
				else 
				{
					if (Directory.Exists(Application.StartupPath + "\\Skins\\ViStart Beta 6"))
					{
						foreach(string resourcesfile in Directory.GetFiles(Application.StartupPath + "\\Skins\\ViStart Beta 6\\resources\\", "*.png"))
						{
							_resources.Add(resourcesfile.ToLower());
						}
					}
					else 
					{
						return;
					}
				}
			}

			if(Directory.Exists(skinFolder + "\\rollover"))
			{
				foreach(string rolloverfile in Directory.GetFiles(skinFolder + "\\rollover", "*.png"))
				{
					_rollover.Add(rolloverfile.ToLower());
				}

				// Rollover follows the same fill rules as resources, but the threshold is 15 of
				// the skin's own files.
				if (_rollover.Count < 15)
				{
					if (_infoReader != null && _infoReader.RolloverBase != "" && Directory.Exists(Application.StartupPath + "\\Skins\\"+ _infoReader.RolloverBase + "\\rollover"))
					{
						foreach(string rolloverfile in Directory.GetFiles(Application.StartupPath + "\\Skins\\"+ _infoReader.RolloverBase + "\\rollover", "*.png"))
						{
							FileInfo baseFile = new FileInfo(rolloverfile);
							if (!_rollover.Contains(Path.Combine(skinFolder + "\\rollover", baseFile.Name).ToLower()))
							{
								_rollover.Add(rolloverfile.ToLower());
							}
						}
					}
					else 
					{
						if (Directory.Exists(Application.StartupPath + "\\Skins\\ViStart Beta 6"))
						{
							foreach(string rolloverfile in Directory.GetFiles(Application.StartupPath + "\\Skins\\ViStart Beta 6\\rollover\\", "*.png"))
							{
								FileInfo baseFile = new FileInfo(rolloverfile);
								if (!_rollover.Contains(Path.Combine(skinFolder + "\\rollover", baseFile.Name).ToLower()))
								{
									_rollover.Add(rolloverfile.ToLower());
								}
							}
						}
						else 
						{
							return;
						}
					}
				}
			}
			else
			{
				if (_infoReader != null && _infoReader.RolloverBase != "" && Directory.Exists(Application.StartupPath + "\\Skins\\"+ _infoReader.RolloverBase + "\\rollover"))
				{
					foreach(string rolloverfile in Directory.GetFiles(Application.StartupPath + "\\Skins\\"+ _infoReader.RolloverBase + "\\rollover", "*.png"))
					{
						_rollover.Add(rolloverfile.ToLower());
					}
				}
				else 
				{
					if (Directory.Exists(Application.StartupPath + "\\Skins\\ViStart Beta 6"))
					{
						foreach(string rolloverfile in Directory.GetFiles(Application.StartupPath + "\\Skins\\ViStart Beta 6\\rollover\\", "*.png"))
						{
							_rollover.Add(rolloverfile.ToLower());
						}
					}
					else 
					{
						return;
					}
				}
			}
		}

		/// <summary>
		/// Returns the first stored path whose file is filename, or an empty string if nothing matches
		/// or folder is neither "resources" nor "rollover". Stored paths are lowercased, so
		/// filename must be lowercase to match. The skin's own files were added before base files,
		/// so they are found first.
		/// </summary>
		public string GetPath(string filename, string folder)
		{
			string path = string.Empty;
			if (folder == "resources")
			{
				foreach(string file in _resources)
				{
					// Prefixing the separator makes the match cover the whole file name: looking
					// up a.png matches a path ending in \a.png but not one ending in \ba.png.
					if (file.ToLower().EndsWith(Path.DirectorySeparatorChar + filename))
					{
						path = file;
						break;
					}
				}
			}
			else if (folder == "rollover")
			{
				foreach(string file in _rollover)
				{
					if (file.ToLower().EndsWith(Path.DirectorySeparatorChar + filename))
					{
						path = file;
						break;
					}
				}
			}

			return path;
		}
	}
}
