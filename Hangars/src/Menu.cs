/*
 * Holds plain data for a text menu. Menu_Item describes one entry: a label, the names of methods
 * to run on select and on update, a tip, extra text and optional parameters. Menu carries a list
 * of those items with selection and scroll counters, a parent link, a header texture, and layout
 * sizes and colours. Neither type has behaviour of its own, so whatever draws or navigates a menu
 * reads and writes these public fields directly.
 */
using System.Collections.Generic;
using System.Drawing;

namespace Hangars
{
    public class Menu_Item
    {
        public Menu_Item() { }

        /// <summary>
        /// With only a label and a select method, Parameters stays null and Tip and ExtraInfo stay
        /// empty strings.
        /// </summary>
        public Menu_Item(string Item_Name, string Method_On_Select)
        {
            ItemName = Item_Name;
            MethodOnSelect = Method_On_Select;
        }

        /// <summary>
        /// A call with exactly three strings binds here, not to the Extra_Info overload, because C#
        /// prefers a candidate that needs no default argument; the third string becomes Tip and
        /// ExtraInfo stays empty.
        /// </summary>
        public Menu_Item(string Item_Name, string Method_On_Select, string tip)
        {
            ItemName = Item_Name;
            MethodOnSelect = Method_On_Select;
            Tip = tip;
        }

        public Menu_Item(string Item_Name, string Method_On_Select, params object[] parameters)
        {
            ItemName = Item_Name;
            MethodOnSelect = Method_On_Select;
            Parameters = parameters;
        }

        public Menu_Item(string Item_Name, string Method_On_Select, string tip, params object[] parameters)
        {
            ItemName = Item_Name;
            MethodOnSelect = Method_On_Select;
            Parameters = parameters;
            Tip = tip;
        }

        /// <summary>
        /// A four-string call lands here rather than on the Method_On_Update overload, because that
        /// one would need a default tip, so setting MethodOnUpdate takes at least a fifth argument.
        /// </summary>
        public Menu_Item(string Item_Name, string Method_On_Select, string Extra_Info, string tip = "")
        {
            ItemName = Item_Name;
            MethodOnSelect = Method_On_Select;
            ExtraInfo = Extra_Info;
            Tip = tip;
        }

        public Menu_Item(string Item_Name, string Method_On_Select, string Extra_Info, string tip = "", params object[] parameters)
        {
            ItemName = Item_Name;
            MethodOnSelect = Method_On_Select;
            ExtraInfo = Extra_Info;
            Parameters = parameters;
            Tip = tip;
        }

        public Menu_Item(string Item_Name, string Method_On_Select, string Extra_Info, string Method_On_Update, string tip = "", params object[] parameters)
        {
            ItemName = Item_Name;
            MethodOnSelect = Method_On_Select;
            ExtraInfo = Extra_Info;
            Parameters = parameters;
            Tip = tip;
            MethodOnUpdate = Method_On_Update;
        }

        /// <summary>
        /// Only this overload sets isStyleItem; every other constructor leaves it false.
        /// </summary>
        public Menu_Item(string Item_Name, string Method_On_Select, string Extra_Info, string Method_On_Update, string tip = "", bool isStyleItm = false, params object[] parameters)
        {
            ItemName = Item_Name;
            MethodOnSelect = Method_On_Select;
            ExtraInfo = Extra_Info;
            Parameters = parameters;
            Tip = tip;
            MethodOnUpdate = Method_On_Update;
            isStyleItem = isStyleItm;
        }

        public string ItemName;
        public string Tip = "";
        public object[] Parameters = null;
        public string ExtraInfo = "";
        /// <summary>
        /// IsTogglable, Bool, BoolString, SelectedItem and RootItem are set by no constructor and
        /// keep these defaults until assigned from outside.
        /// </summary>
        public bool IsTogglable = false;
        public string MethodOnSelect = null;
        public string MethodOnUpdate = null;
        public bool Bool = false;
        public string BoolString = "";

        public int SelectedItem = 0;
        public int RootItem = 0;

        public bool isStyleItem = false;
    }

    public class Menu
    {
        public Menu() { }

        public static int MenuCount { get; protected set; }
        public int mhic;
        public float lh;
        public float h;
        /// <summary>
        /// Each menu instance starts with its own empty list. ItemCount is a separate field that
        /// nothing in this class keeps in step with Items.
        /// </summary>
        public List<Menu_Item> Items = new List<Menu_Item>();
        public bool UseDefaultTextures = true;
        /// <summary>
        /// The dictionary and the texture name default to the same string.
        /// </summary>
        public string TextureDictionary = "ShopUI_Title_sm_hangar";
        public string TextureName = "ShopUI_Title_sm_hangar";
        public Menu Parent = null;

        public string MenuName;
        public int Selected_Item = 0;
        public int Max_Items = 10;
        public int RootItem = 0;
        public int ItemCount = 0;

        public object[] Parameters;

        public float TextureScale = 0.845f;
        public float FontScale = 0.75f;
        public float LineHeight = 0.035f;
        public float y = 0.0555f;
        public float TitleScale = 0.33f;
        public float MenuWidth = 0.225f;

        /// <summary>
        /// The backdrop's opacity is kept in BackAlpha rather than in this colour.
        /// </summary>
        public System.Drawing.Color BackColour = System.Drawing.Color.Black;
        public int BackAlpha = 240;
        public System.Drawing.Color TitleColour = System.Drawing.Color.Aquamarine;
        public System.Drawing.Color ItemColour = System.Drawing.Color.White;
        public System.Drawing.Color SelectedColour = System.Drawing.Color.Black;

        public int SpriteAlpha = 50;

        public bool ShowVehInfo = false;
    }
}
