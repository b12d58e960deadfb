/*
 * Reads game settings from a config merged from four text resources, built once on first access,
 * and answers flag checks from it. Each check compares an integer key with a fixed value, and a
 * missing key reads as 0, so every check is then false.
 */
using Priralin;
using UnityEngine;

public class Game {
	
	private static int GAME_MVG = 1;
	private static int GAME_MVB = 2;
	private static int GAME_MVY = 3;


	private static ConfigFileContents _config ;
	public static ConfigFileContents config
	{
		get {
			if (_config == null)
			{
				_config = ConfigFileParser.ParseTextResource("shared/config/Config");
				// The later files are parsed into the same contents object created from the shared
				// config.
				ConfigFileParser.ParseTextResource("specific/config/ConfigSpecific", _config);
				ConfigFileParser.ParseTextResource("title/config/ConfigTitle", _config);
				ConfigFileParser.ParseTextResource("title/config/MWConfig", _config);
			}
			return _config;
		}
	}

	public static bool IsMVB()
	{
		return Game.config.GetInt("game_type", 0) == GAME_MVB;
	}

	public static bool IsMVY()
	{
		return Game.config.GetInt("game_type", 0) == GAME_MVY;
	}

	public static bool IsChantel()
	{
		return Game.config.GetInt("celebrity_reskin", 0) == 1;
	}

	public static bool IsMelnotra()
	{
		return Game.config.GetInt("celebrity_reskin", 0) == 2;
	}

	public static bool IsCALROLIN()
	{
		return Game.config.GetInt("celebrity_reskin", 0) == 3;
	}

	public static bool IsMVG()
	{
		return Game.config.GetInt("game_type", 0) == GAME_MVG;
	}

	public static bool GetDebugMenuEnabled()
	{
		return Game.config.GetInt("debug_menu_enabled", 0) == 1 || Game.config.GetInt("force_debug_menu", 0) == 1;
	}

}
