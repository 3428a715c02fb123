/*
 * Maps a level index to its short label, display name and flavour text through three parallel
 * 51-entry arrays. All three are read with the same index, so entry n of each array must describe
 * the same level. Entries 0 to 3 repeat their own labels. Entries 4 to 25 are the main levels 1-1
 * through 4-4, 26 is the end sequence and 27 the credits. Entries 28 to 49 are "HotCore" variants
 * of 4 to 25 with the same names and descriptions, and entry 50 is the sandbox.
 */
using System;

public static class LevelStrings
{
	/// <summary>
	/// Short labels such as "2-3". Index 28 starts the "HotCore" copies, exactly 24 after each
	/// matching main entry. Any entry added here must be added at the same position in both other
	/// arrays.
	/// </summary>
	[NonSerialized]
	private static string[] LevelNumbers = new string[51]
	{
		"VeryFirst1", "VeryFirst2", "StartMenu", "StartSequence", "1-1", "1-2", "1-3", "1-4", "1-5", "1-6",
		"1-7", "2-1", "2-2", "2-3", "2-4", "2-5", "2-6", "3-1", "3-2", "3-3", "3-4",
		"3-5", "4-1", "4-2", "4-3", "4-4", "EndSequence", "Credits", "HotCore 1-1", "HotCore 1-2", "HotCore 1-3",
		"HotCore 1-4", "HotCore 1-5", "HotCore 1-6", "HotCore 1-7", "HotCore 2-1", "HotCore 2-2", "HotCore 2-3", "HotCore 2-4", "HotCore 2-5", "HotCore 2-6",
		"HotCore 3-1", "HotCore 3-2", "HotCore 3-3", "HotCore 3-4", "HotCore 3-5", "HotCore 4-1", "HotCore 4-2", "HotCore 4-3", "HotCore 4-4",
		"Sandbox"
	};

	/// <summary>
	/// Display names. Entry 27 is the credits screen, and entries 28 to 49 repeat entries 4 to 25
	/// word for word.
	/// </summary>
	[NonSerialized]
	private static string[] LevelNames = new string[51]
	{
		"VeryFirst1", "VeryFirst2", "StartMenu", "StartSequence", "Reception Area", "Warehouse", "Furnace", "Research Lab", "Ventilation", "Storage Area",
		"Service Cooridor", "Catwalks", "Mezzanine", "Refinery", "Recycling Center", "Loading Docks", "Staircase", "Construction Zone", "Assembly Line", "Quality Control",
		"Overflow", "Security", "Panic Room", "Boiler Room", "Disposal", "Master Control", "End Sequence", "Factory Staff", "Reception Area", "Warehouse",
		"Furnace", "Research Lab", "Ventilation", "Storage Area", "Service Cooridor", "Catwalks", "Mezzanine", "Refinery", "Recycling Center", "Loading Docks",
		"Staircase", "Construction Zone", "Assembly Line", "Quality Control", "Overflow", "Security", "Panic Room", "Boiler Room", "Disposal", "Master Control",
		"Sandbox"
	};

	/// <summary>
	/// Flavour text shown per level. The "HotCore" entries reuse the main-level text, so editing
	/// one description leaves its twin unchanged.
	/// </summary>
	[NonSerialized]
	private static string[] LevelDescriptions = new string[51]
	{
		"VeryFirst1", "VeryFirst2", "StartMenu", "StartSequence", "Some walls can be melted, but others can't ('cause they are made of gray bricks).", "Don't you wonder why in other video games you can't make your own platforms to jump to?  Introducing: MelterMan (the game)!", "Not all toys are made from harmless goo.  Note: Hot things are generally bad.", "Now the crazed factory makes sense.  Most toys are good, but these ones are evil.  Sorry.", "You get the final component of the melting device.  It's basically another vacuum... except it's the exact opposite.", "There's a lot of white bricks in this level.  If you collect them all, you'll feel good about yourself. ",
		"Sometimes the present-bombs are not that smart.  All they know how to do is chase you and jump off cliffs.", "Certain paths are easier than others.  The ones that melt enemies are ideal.", "Dinosaurs to the face are not always a bad thing.", "Is it snow?  Teddy bear stuffing?  Whatever it is, be sure to collect a lot of it!", "Not every toy was meant to be played with.  Some (a lot) of them were meant to be pointlessly destroyed.", "Don't miss the shipment!  Or just let it all get destroyed, whatever.", "We promise that this was the easiest way to get to the top floors of the factory.", "Unlimited white goo can create monsters who like to destroy CPUs.  Don't say we didn't warn you!", "We might have gotten a bit carried away with the bricks here.  Collect them or destroy them, we don't mind.", "Filter out the bad toys and use the good ones for your own personal gain!  By the way, the presents are bad.",
		"Build a bridge and melt it down.  It's the cirrrrcllleee of liiiiiffffe!", "BIG BOMB.  BIG BOMB BLOW YOU UP.  RAHHHH!", "Style points for jumping off the bear in mid-air.", "There are no white materials in this stage, I promise...  >.>", "Can I use two things at the same time?  Why yes, yes you can.", "We didn't really know how to end this thing, so I guess you press a big button and you win?", "End Sequence", "Writing our names with bricks took a lot longer than you'd expect.  At least take the time to melt them!", "Some walls can be melted, but others can't ('cause they are made of gray bricks).", "Don't you wonder why in other video games you can't make your own platforms to jump to?  Introducing: MelterMan (the game)!",
		"Not all toys are made from harmless goo.  Note: Hot things are generally bad.", "Now the crazed factory makes sense.  Most toys are good, but these ones are evil.  Sorry.", "You get the final component of the melting device.  It's basically another vacuum... except it's the exact opposite.", "There's a lot of white bricks in this level.  If you collect them all, you'll feel good about yourself. ", "Sometimes the present-bombs are not that smart.  All they know how to do is chase you and jump off cliffs.", "Certain paths are easier than others.  The ones that melt enemies are ideal.", "Dinosaurs to the face are not always a bad thing.", "Is it snow?  Teddy bear stuffing?  Whatever it is, be sure to collect a lot of it!", "Not every toy was meant to be played with.  Some (a lot) of them were meant to be pointlessly destroyed.", "Don't miss the shipment!  Or just let it all get destroyed, whatever.",
		"We promise that this was the easiest way to get to the top floors of the factory.", "Unlimited white goo can create monsters who like to destroy CPUs.  Don't say we didn't warn you!", "We might have gotten a bit carried away with the bricks here.  Collect them or destroy them, we don't mind.", "Filter out the bad toys and use the good ones for your own personal gain!  By the way, the presents are bad.", "Build a bridge and melt it down.  It's the cirrrrcllleee of liiiiiffffe!", "BIG BOMB.  BIG BOMB BLOW YOU UP.  RAHHHH!", "Style points for jumping off the bear in mid-air.", "There are no white materials in this stage, I promise...  >.>", "Can I use two things at the same time?  Why yes, yes you can.", "We didn't really know how to end this thing, so I guess you press a big button and you win?",
		"Always wanted to break the game, huh?  Get your shovel and pail, and wipe your feet before you come back in the house!"
	};

	/// <summary>
	/// Indexes directly with no bounds check. A value outside 0 to 50 throws
	/// IndexOutOfRangeException.
	/// </summary>
	public static string GetLevelNumber(int number)
	{
		return LevelNumbers[number];
	}

	/// <summary>
	/// Same indexing and range as GetLevelNumber. Example: 5 gives "Warehouse", and 29 gives it
	/// again for the "HotCore" copy.
	/// </summary>
	public static string GetLevelName(int number)
	{
		return LevelNames[number];
	}

	/// <summary>
	/// Same indexing and range as the other getters. Entry 50 is the only text with no "HotCore"
	/// counterpart.
	/// </summary>
	public static string GetLevelDescription(int number)
	{
		return LevelDescriptions[number];
	}
}
