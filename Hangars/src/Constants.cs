/*
 * Defines the named paint choices the menus offer. Each PaintColour pairs a display name with a
 * game colour index, grouped into Metallic, Matte and Metal lists. AirCraft.FindColour searches
 * one of these lists for the vehicle's current colour index and returns the matching position, so
 * the order of entries decides the positions callers get back.
 */
using GTA;
using GTA.Math;
using GTA.Native;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Resources;

namespace Hangars
{
    /// <summary>
    /// One paint choice. Name is the text shown, and ColourValue is the index passed to the colour
    /// natives and compared by FindColour.
    /// </summary>
    public class PaintColour
    {
        public string Name;
        public int ColourValue;
        /// <summary>
        /// Stores both values as given; nothing checks the range or uniqueness of the index.
        /// </summary>
        public PaintColour(string PaintName, int ColorValue) { Name = PaintName; ColourValue = ColorValue; }
    }

    /// <summary>
    /// Public static lists shared by all callers. They are mutable List instances, so adding or
    /// removing an entry changes the positions that FindColour returns everywhere.
    /// </summary>
    class PaintColours
    {
        /// <summary>
        /// Entries are not in index order. Carbon Black (147) sits second, and Red (27) sits at
        /// position 13, which is what FindColour returns for colour 27.
        /// </summary>
        public static List<PaintColour> Metallic = new List<PaintColour>() {
            new PaintColour("Black", 0),
            new PaintColour("Carbon Black", 147),
            new PaintColour("Graphite", 1),
            new PaintColour("Anthracite Black", 11),
            new PaintColour("Black Steel", 2),
            new PaintColour("Dark Steel", 3),
            new PaintColour("Silver", 4),
            new PaintColour("Bluish Silver", 5),
            new PaintColour("Rolled Steel", 6),
            new PaintColour("Shadow Silver", 7),
            new PaintColour("Stone Silver", 8),
            new PaintColour("Midnight Silver", 9),
            new PaintColour("Cast Iron Silver", 10),
            new PaintColour("Red", 27),
            new PaintColour("Torino Red", 28),
            new PaintColour("Formula Red", 29),
            new PaintColour("Lava Red", 150),
            new PaintColour("Blaze Red", 30),
            new PaintColour("Grace Red", 31),
            new PaintColour("Garnet Red", 32),
            new PaintColour("Sunset Red", 33),
            new PaintColour("Cabernet Red", 34),
            new PaintColour("Wine Red", 143),
            new PaintColour("Candy Red", 35),
            new PaintColour("Hot Pink", 135),
            new PaintColour("Pfsiter Pink", 137),
            new PaintColour("Salmon Pink", 136),
            new PaintColour("Sunrise Orange", 36),
            new PaintColour("Orange", 38),
            new PaintColour("Bright Orange", 138),
            new PaintColour("Gold", 37),
            new PaintColour("Bronze", 90),
            new PaintColour("Yellow", 88),
            new PaintColour("Race Yellow", 89),
            new PaintColour("Dew Yellow", 91),
            new PaintColour("Dark Green", 49),
            new PaintColour("Racing Green", 50),
            new PaintColour("Sea Green", 51),
            new PaintColour("Olive Green", 52),
            new PaintColour("Bright Green", 53),
            new PaintColour("Gasoline Green", 54),
            new PaintColour("Lime Green", 92),
            new PaintColour("Midnight Blue", 141),
            new PaintColour("Galaxy Blue",  61),
            new PaintColour("Dark Blue",  62),
            new PaintColour("Saxon Blue", 63 ),
            new PaintColour("Blue", 64),
            new PaintColour("Mariner Blue", 65),
            new PaintColour("Harbor Blue" ,66),
            new PaintColour("Diamond Blue", 67),
            new PaintColour("Surf Blue", 68),
            new PaintColour("Nautical Blue", 69),
            new PaintColour("Racing Blue" ,73),
            new PaintColour("Ultra Blue", 70),
            new PaintColour("Light Blue", 74),
            new PaintColour("Chocolate Brown", 96),
            new PaintColour("Bison Brown", 101),
            new PaintColour("Creek Brown", 95),
            new PaintColour("Feltzer Brown" ,94),
            new PaintColour("Maple Brown", 97),
            new PaintColour("Beechwood Brown" ,103),
            new PaintColour("Sienna Brown" ,104),
            new PaintColour("Saddle Brown", 98),
            new PaintColour("Moss Brown", 100),
            new PaintColour("Woodbeech Brown" ,102),
            new PaintColour("Straw Brown" ,99),
            new PaintColour("Sandy Brown" ,105),
            new PaintColour("Bleached Brown", 106),
            new PaintColour("Schafter Purple" ,71),
            new PaintColour("Spinnaker Purple" ,72),
            new PaintColour("Midnight Purple" ,142),
            new PaintColour("Bright Purple" ,145),
            new PaintColour("Cream" ,107),
            new PaintColour("Ice White" ,111),
            new PaintColour("Frost White" ,112)
        };

        /// <summary>
        /// Matte shades reuse names from Metallic with different indexes. Ice White is 131 here but
        /// 111 in Metallic, so a name alone does not identify a colour; the list must be known too.
        /// </summary>
        public static List<PaintColour> Matte = new List<PaintColour>() {
            new PaintColour("Black" ,12),
            new PaintColour("Gray" ,13),
            new PaintColour("Light Gray" ,14),
            new PaintColour("Ice White" , 131),
            new PaintColour("Blue" ,83),
            new PaintColour("Dark Blue" ,82),
            new PaintColour("Midnight Blue" , 84),
            new PaintColour("Midnight Purple" ,149),
            new PaintColour("Schafter Purple" ,148),
            new PaintColour("Red" ,39),
            new PaintColour("Dark Red" ,40),
            new PaintColour("Orange" ,41),
            new PaintColour("Yellow" ,42),
            new PaintColour("Lime Green" ,55),
            new PaintColour("Green" ,128),
            new PaintColour("Forest Green" ,151),
            new PaintColour("Foliage Green" ,155),
            new PaintColour("Olive Drab" ,152),
            new PaintColour("Dark Earth" , 153),
            new PaintColour("Desert Tan" ,154)
        };

        /// <summary>
        /// Five metal finishes. A colour index found in none of the three lists gives -1 from
        /// FindColour.
        /// </summary>
        public static List<PaintColour> Metal = new List<PaintColour>() {
            new PaintColour("Brushed Steel" ,117),
            new PaintColour("Brushed Black Steel" , 118),
            new PaintColour("Brushed Aluminum" ,119),
            new PaintColour("Pure Gold" ,158),
            new PaintColour("Brushed Gold" , 159)
        };
    }
}
