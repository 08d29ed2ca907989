/*
 * Supplies a display name, avatar index and level, either copied from the local player or made up
 * from a seeded System.Random. Generated profiles draw every value from that one generator in a
 * fixed order (name, then avatar, then level), so the same seed always yields the same profile.
 * Names follow one of four randomly picked patterns that take words from fixed arrays, join them
 * with an optional separator and may capitalize each word's first letter.
 */
using UnityEngine;

public class PlayerProfile
{
    /// <summary>
    /// Inclusive upper bound: Next(0, MAX_AVATAR_ID + 1) returns 0 through 21.
    /// </summary>
    private const int MAX_AVATAR_ID = 21;
    private string _name;
    private int _avatarId;
    private int _level;
    private bool _isUser;
    
    private System.Random _rand;

    /// <summary>
    /// A seed of -1 asks for a random seed; Unity's integer Range excludes its maximum, so the
    /// chosen seed falls in 0 through int.MaxValue - 1.
    /// </summary>
    public PlayerProfile(bool isUser = true, int seed = -1)
    {
        _isUser = isUser;

        if (seed == -1)
        {
            seed = UnityEngine.Random.Range(0, int.MaxValue);
        }
        _rand = new System.Random(seed);
        
        // User profiles read from App.Player and never touch _rand, so the seed only matters when
        // isUser is false.
        if (_isUser)
        {
            var player = App.Player;
            _name = player.Properties.profile_name;
            _avatarId = player.Properties.profile_avatar_id;
            _level = player.level;
        }
        else
        {
            // The name is drawn first; reordering these three lines changes what a given seed
            // produces.
            _name = generateName();
            _avatarId = _rand.Next(0, MAX_AVATAR_ID + 1);
            // Next(0, 36) returns 0 to 35, giving levels 15 to 50.
            _level = 15 + _rand.Next(0, 36);
        }
    }

    public string name
    {
        get
        {
            return _name;
        }
    }

    public int avatarId
    {
        get
        {
            return _avatarId;
        }
    }

    public int level
    {
        get
        {
            return _level;
        }
    }

    private string generateName()
    {
        string[] first_part = new string[] { "jack", "john", "mary", "paul",
		    "adam", "tommy", "mellisa", "megan", "alan", "mike", "jojo", 
		    "matt", "ryan", "steve", "jackie", "brittany", "kevin", "jenn", 
		    "derek", "bob", "a", "j", "r", "s", "t", "l", "n", "e" };
        string[] second_part = new string[] { "smith", "riley", "rodriguez", 
		    "jones", "r", "n", "l", "t", "s", "p", "b", "2013", "2012", "13",
		    "777", "69", "22", "33", "44", "00", "100", "girl", "gurl", "boy" };
        string[] part_link = new string[] { string.Empty, string.Empty, string.Empty,
		    "_", "_", "-" };
        string[] combined_words = new string[] { "shark", "lazer", "killer",
		    "bomb", "sexy", "4life", "princess", "queen", "win", "shooter", "star", "xxx",
		    "mountain", "foreva", "attack", "world", "studded", "mean", "addict", "sk8",
		    "skate", "money", "rad" };
        string[] funny_names = new string[] { "JennySuperstar", "Fred",
		    "MitchellLake", "MeLikeSlotsYum!", "Angie", "xoxoxo", "basetaylor",
		    "monkeygurl", "tinafey", "NumberONEMom", "kristieee", "MicheleT",
		    "MarthaStewartFan", "AngelinaJo", "I_am_the_best", "Puppiesrule",
		    "PartyPooper", "soul.248", "SlotsAddict", "drGonzo", "CorgiFan60",
		    "prom_princess", "bibleReader2517", "sir-slot-a-lot", "all_I_do_is_Nguyen",
		    "winALLday", "cindycindycindy", "theREALjohn", "happyGOlucky", "darthmuth",
		    "ninjaofdeath84", "cyberakuma13", "unclear", "trickytricky", "LilBlazer",
		    "highrolla", "bigball", "shotcolla", "ZlotZlayer", "Apt_Player",
		    "No1RawMan", "Keyawani", "ali3029", "IGotYoMoney", "H20drinker",
		    "scadder", "7Kelly7Velly7", "MrTornadoKato", "ThatOneGuy", "Gameaholic",
		    "Big_Money", "AnimeAddict", "NewVegasPlayer", "PokerGod", "PLayer-Hater",
		    "ErmaGerd", "BaconPancakes", "MuffinTopper", "crusader8463",
		    "YoloSwaggins", "droppin_dimes", "pass_the_wine", "JackNCoke",
		    "woooogurrl", "JesusIsMyCopilot", "knowthyelf", "Sometimesicanfly",
		    "FSharpMajor", "SpacemanSpiffff", "hockeyIsLife", "Phantomwolf97",
		    "bunny_hop", "notgoodwithcomputer", "rainydayz", "WelcomeStranger",
		    "VillageIdiot2", "MessyGurrrl", "Debbie129", "Jackbeanstalk",
		    "1crazycougar", "downnout", "soccermomof3", "happyhappyhappy", "planet13",
		    "johnny69", "Haxor316", "PylonFarmer", "CrackenUnleashed", "FishermanJoe",
		    "ShootemUpMosely", "DooDooBrown", "JetX2O", "SWOOP101", "DeerBeans",
		    "Goal_Line_" };

        
        // Next(0, 5) returns 0 to 4; two of the five values pick a ready-made name, so that
        // pattern comes up 40% of the time and each composed pattern 20%.
        int type = _rand.Next(0, 5);

        // "Real" names
        if (type == 0 || type == 1)
        {
            return randomFromArray(funny_names);
        }

        // [Real Word][Sep][Real Word]
        else if (type == 2)
        {
            string first = randomCapital(randomFromArray(first_part));
            // Three of the six separator entries are empty, so half the names have no separator, a
            // third use an underscore and a sixth a hyphen.
            string sep = randomFromArray(part_link);
            string last = randomCapital(randomFromArray(second_part));

            return first + sep + last;
        }

        // [Combined Word][Sep][Any Word]
        else if (type == 3)
        {
            string first = randomCapital(randomFromArray(combined_words));
            string sep = randomFromArray(part_link);

            // Merging both arrays gives every word in either list the same chance of being the
            // last part.
            string[] splitWordsList = new string[first_part.Length + second_part.Length];
            first_part.CopyTo(splitWordsList, 0);
            second_part.CopyTo(splitWordsList, first_part.Length);

            string last = randomCapital(randomFromArray(splitWordsList));

            return first + sep + last;
        }

        // [Combined Word][Sep][Combined Word]
        else if (type == 4)
        {
            string first = randomCapital(randomFromArray(combined_words));
            string sep = randomFromArray(part_link);
            string last = randomCapital(randomFromArray(combined_words));
            // The check runs after random capitalization, so the same word with different
            // first-letter case passes: 'Shark' and 'shark' count as different.
            while (first == last)
            {
                last = randomCapital(randomFromArray(combined_words));
            }

            return first + sep + last;
        }

        return "rollcall";
    }

    // Choose a random string from the array
    private string randomFromArray(string[] array)
    {
        return array[_rand.Next(0, array.Length)];
    }


    /// <summary>
    /// Always consumes one draw from _rand, capitalized or not, keeping later draws in step for a
    /// given seed; str must be non-empty because str[0] is read.
    /// </summary>
    private string randomCapital(string str) // Randomly Capitalize first character
    {
        if (_rand.Next(0, 2) == 0)
        {
            return char.ToUpper(str[0]) + str.Substring(1);
        }
        return str;
    }
}
