/*
 * Builds the hangar's in-game menus: the interior style editor, the lists of hangars and stored
 * aircraft, the bay list used to manage aircraft, and the aircraft mod shop (respray, mods,
 * liveries and window tint). Each builder fills a static Menu with Menu_Item rows and usually
 * hands it to HangarMenu.SetMenuActive with the row to highlight. Rows name their actions as
 * strings such as "Menus.ListMods" or "AirCraft.SetMod", which point at builders here or at
 * HangarManager and AirCraft methods. So submenus are reached by a row naming the next builder.
 * Most editor menus also store the current setting as they open (HangarManager.OrigValue,
 * AirCraft.Orig*), and many put it in Menu.Parameters. The shared prices list is replaced by each
 * hangar builder before its rows are made.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using GTA;
using GTA.Native;
using GTA.Math;


namespace Hangars
{
    public class Menus
    {
        /// <summary>
        /// Short wrapper for Translations.Translate. The optional list is passed through unchanged;
        /// PaintStyle uses it to insert the style name into its title.
        /// </summary>
        internal static string t(uint ui, List<string> l = null)
        {
            return Translations.Translate(ui, l);
        }
        /// <summary>
        /// Root of the hangar style editor. Each of its rows names one of the builders in this
        /// class (for example "Menus.LightingMenu"), so choosing a row runs that builder.
        /// </summary>
        public static Menu HangarBaseMenu = new Menu();
        /// <summary>
        /// Text shown in the extra column of every row that opens a further menu.
        /// </summary>
        private static string SubMenu = ">>";
        /// <summary>
        /// Shared price list. Each hangar style builder assigns a new list before building its
        /// rows, and every row of that menu receives this same reference. The list therefore
        /// matches only the most recently built style menu.
        /// </summary>
        public static List<int> prices = new List<int>();
        #region Test Hangar Menus

        /// <summary>
        /// Makes the root the HangarMenu base first, so the submenus built later, whose Parent is
        /// HangarBaseMenu, lead back to it.
        /// </summary>
        public static void BuildHangarStyleMenus()
        {
            HangarMenu.Base_Menu = HangarBaseMenu;
            List<Menu_Item> MenuItems = new List<Menu_Item>
            {
                new Menu_Item(t(1089923463u,null), "Menus.HangarStyle_Menu", SubMenu, t(31142829u, null)),
                new Menu_Item(t(617712064u,null), "Menus.LightingMenu", SubMenu, t(617598068u, null)),
                new Menu_Item(t(2944052310u,null), "Menus.FloorStyle_Menu", SubMenu, t(631784565u, null)),
                new Menu_Item(t(3151906576u,null), "Menus.FloorDecal_Menu", SubMenu, t(1065106374u, null)),
                new Menu_Item(t(24946718u,null), "Menus.OfficeStyle_Menu", SubMenu,t(695433227u, null)),
                new Menu_Item(t(3192558005u,null), "Menus.BedroomStyle_Menu", SubMenu, t(1692996813u, null)),
                new Menu_Item(t(1371639621u,null), "Menus.BedroomBlinds_Menu", SubMenu, t(2972008489u, null))
            };
            HangarBaseMenu.MenuName = t(1089923463u, null);
            HangarBaseMenu.Items = MenuItems;
            HangarBaseMenu.Parent = null;
            // Resets the highlight so the root opens on its first row each time it is rebuilt.
            HangarBaseMenu.Selected_Item = 0;
            HangarMenu.Base_Menu.UseDefaultTextures = false;

        }

        public static Menu LightingStyleMenu = new Menu();
        public static void LightingMenu()
        {
            // In price lists, -5 appears on the stock or free option and -1 on a submenu row (">>").
            // getXtra shows a sprite rather than a price for any value of 0 or less.
            prices = new List<int> { -5, 6000,  8000, -1 };
            // Captures the light style as it is when the menu opens. The same value goes into
            // Parameters below, next to the change method's name.
            HangarManager.OrigValue = HangarManager.CurrentHangar.LightStyle;
            // Row arguments in order: label, set method, extra column from getXtra, change method,
            // empty string, style value, price, shared price list. With NoFreeUpgrades off and
            // LightStyle 1, only the second row's getXtra returns the lit tick sprite.
            List<Menu_Item> MenuItems = new List<Menu_Item>
            {
                new Menu_Item(t(903300467u,null), "HangarManager.SetLightStyle", getXtra(-5,HangarManager.CurrentHangar.LightStyle,0, Sprite.Tick_Large), "HangarManager.ChangeLightStyle", "", 0, -5, prices),
                new Menu_Item(t(52092923u,null), "HangarManager.SetLightStyle", getXtra(6000,HangarManager.CurrentHangar.LightStyle,1, Sprite.Tick_Large), "HangarManager.ChangeLightStyle", "", 1, 6000, prices),
                new Menu_Item(t(3562635897u,null), "HangarManager.SetLightStyle",  getXtra(8000,HangarManager.CurrentHangar.LightStyle,2, Sprite.Tick_Large), "HangarManager.ChangeLightStyle", "", 2, 8000, prices),

                 new Menu_Item(t(1370416828u,null), "Menus.LightingTints", SubMenu, t(2159838986u,null))
            };
            LightingStyleMenu.MenuName = t(397446675u,null);
            LightingStyleMenu.Parent = HangarBaseMenu;
            // Parameters layout used by the style submenus: change method name, value at open, 0,
            // null.
            LightingStyleMenu.Parameters = new object[4] { "HangarManager.ChangeLightStyle", HangarManager.OrigValue, 0, null };
            LightingStyleMenu.Items = MenuItems;
            LightingStyleMenu.UseDefaultTextures = false;
            // Style values 0 to 2 sit on rows 0 to 2, so the current style is also the row index
            // to highlight.
            HangarMenu.SetMenuActive(LightingStyleMenu, HangarManager.CurrentHangar.LightStyle);
        }
        public static Menu LightTintMenu = new Menu();

        public static void LightingTints()
        {
            // Every tint costs 500; row n reads prices[n - 1].
            prices = new List<int> { 500, 500, 500, 500, 500, 500, 500, 500, 500, 500, 500 };
            HangarManager.OrigValue = HangarManager.CurrentHangar.LightColour;
            List<Menu_Item> MenuItems = new List<Menu_Item>();
            // Tint numbers run from 1 to 9, so a tint's row index is its number minus 1. For
            // example, LightColour 4 sits on row 3, which is why the SetMenuActive call below
            // subtracts 1.
            for (int tintNo = 1; tintNo < 10; tintNo++)
            {
                MenuItems.Add(new Menu_Item(t(3179721971u,null) + " " + tintNo, "HangarManager.SetLightColour", getXtra(prices[tintNo - 1], HangarManager.CurrentHangar.LightColour, tintNo, Sprite.Tick_Large), "HangarManager.ChangeLightColour", "", tintNo, prices[tintNo - 1], prices));
            }
            LightTintMenu.Parameters = new object[4] { "HangarManager.ChangeLightColour", HangarManager.OrigValue, 0, null };
            LightTintMenu.MenuName = t(656718610u,null);
            LightTintMenu.Items = MenuItems;
            LightTintMenu.Parent = LightingStyleMenu;
            LightTintMenu.UseDefaultTextures = false;
            HangarMenu.SetMenuActive(LightTintMenu, HangarManager.CurrentHangar.LightColour - 1);
        }
         public static Menu FloorStyleMenu = new Menu();
        public static void FloorStyle_Menu()
        {
            // Two floor styles: the stock one (value 0, shown with a sprite) and one costing 1000.
            prices = new List<int> { -5, 1000 };
            HangarManager.OrigValue = HangarManager.CurrentHangar.FloorStyle;
            List<Menu_Item> MenuItems = new List<Menu_Item>
            {
                new Menu_Item(t(1688981u,null), "HangarManager.SetFloorStyle", getXtra(-5,HangarManager.CurrentHangar.FloorStyle,0, Sprite.Tick_Large), "HangarManager.ChangeFloorStyle", "", 0, -5, prices),
                new Menu_Item(t(1702825517u,null), "HangarManager.SetFloorStyle", getXtra(1000,HangarManager.CurrentHangar.FloorStyle,1, Sprite.Tick_Large), "HangarManager.ChangeFloorStyle", "", 1, 1000, prices),

            };
            FloorStyleMenu.Parameters = new object[4] { "HangarManager.ChangeFloorStyle", HangarManager.OrigValue, 0, null };
            FloorStyleMenu.MenuName = t(453413606u,null);
            FloorStyleMenu.Items = MenuItems;
            FloorStyleMenu.Parent = HangarBaseMenu;
            FloorStyleMenu.UseDefaultTextures = false;
            HangarMenu.SetMenuActive(FloorStyleMenu, HangarManager.CurrentHangar.FloorStyle);
        }

        public static Menu FloorDecalMenu = new Menu();
        public static void FloorDecal_Menu()
        {
            // Decal 0 is the stock option; decals 1 to 8 cost between 9000 and 20000.
            prices = new List<int> { -5, 9000, 11000, 12500, 14000, 15500, 17000, 18500, 20000 };
            HangarManager.OrigValue = HangarManager.CurrentHangar.FloorDecal;
            List<Menu_Item> MenuItems = new List<Menu_Item>();
            // Decal numbers 0 to 8 equal both their row index and their index in prices, so the
            // current decal can be highlighted directly.
            for (int decalNo = 0; decalNo < 9; decalNo++)
            {
                MenuItems.Add(new Menu_Item(t(3151906576u, null) + " " + decalNo, "HangarManager.SetFloorDecal", getXtra(prices[decalNo], HangarManager.CurrentHangar.FloorDecal, decalNo, Sprite.Tick_Large), "HangarManager.ChangeFloorDecal", "", decalNo, prices[decalNo], prices));

            }
            // Uses CurrentHangar.FloorDecal, which at this point equals the OrigValue assigned
            // just above.
            FloorDecalMenu.Parameters = new object[4] { "HangarManager.ChangeFloorDecal", HangarManager.CurrentHangar.FloorDecal, 0, null };
            FloorDecalMenu.MenuName = t(3595897026u, null);
            FloorDecalMenu.Items = MenuItems;
            FloorDecalMenu.Parent = HangarBaseMenu;
            FloorDecalMenu.UseDefaultTextures = false;
            HangarMenu.SetMenuActive(FloorDecalMenu, HangarManager.CurrentHangar.FloorDecal);

        }

        public static Menu OfficeMenu = new Menu();
        public static void OfficeStyle_Menu()
        {
            // Three office types: stock (0), 19500 and 28000. Values equal row indexes.
            prices = new List<int> { -5, 19500, 28000 };
            HangarManager.OrigValue = HangarManager.CurrentHangar.OfficeType;
            List<Menu_Item> MenuItems = new List<Menu_Item>
            {
                new Menu_Item(t(4281242592u,null), "HangarManager.SetOfficeType", getXtra(-5,HangarManager.CurrentHangar.OfficeType,0, Sprite.Tick_Large), "HangarManager.ChangeOfficeType", "", 0, -5, prices),
                new Menu_Item(t(3523520027u,null), "HangarManager.SetOfficeType", getXtra(19500,HangarManager.CurrentHangar.OfficeType,1, Sprite.Tick_Large), "HangarManager.ChangeOfficeType", "", 1,19500, prices),
                new Menu_Item(t(1004805855u,null), "HangarManager.SetOfficeType", getXtra(28000,HangarManager.CurrentHangar.OfficeType,2, Sprite.Tick_Large), "HangarManager.ChangeOfficeType", "", 2, 28000, prices),

            };
            OfficeMenu.Parameters = new object[4] { "HangarManager.ChangeOfficeType", HangarManager.OrigValue, 0, null };
            OfficeMenu.MenuName = t(1162684450u,null);
            OfficeMenu.Items = MenuItems;
            OfficeMenu.Parent = HangarBaseMenu;
            OfficeMenu.UseDefaultTextures = false;
            HangarMenu.SetMenuActive(OfficeMenu, HangarManager.CurrentHangar.OfficeType);

        }
        public static Menu BedroomMenu = new Menu();
        public static Menu BlindsMenu = new Menu();
        public static Menu HangarStyleMenu = new Menu();

        public static void HangarStyle_Menu()
        {
            List<Menu_Item> MenuItems = new List<Menu_Item>();
            // Nine styles. Style n reads prices[n - 1], so style 1 maps to the -5 entry and always
            // shows a sprite.
            prices = new List<int> { -5, 10000, 13350, 16700, 20050, 23400, 26750, 30100, 32000 };
            HangarManager.OrigValue = HangarManager.CurrentHangar.HangarStyle;
            string s;
            // Styles are numbered 1 to 9, so rows are offset by one. That is why SetMenuActive
            // below subtracts 1.
            for (int styleNo = 1; styleNo < 10; styleNo++)
            {
                s = HangarMenu.SetSprite(Sprite.Tick_Large, HangarManager.CurrentHangar.HangarStyle == styleNo);
                // With NoFreeUpgrades on, other styles show a dollar price, while the current
                // style and any style whose price is under 1 keep the tick sprite. Example: with
                // style 3 current, style 5 shows "$20050", style 3 shows a lit tick and style 1 an
                // unlit tick. With NoFreeUpgrades off, every row shows the tick sprite, lit only
                // on the current style.
                if (Config.NoFreeUpgrades)
                {
                    s = "$" + prices[styleNo - 1];
                    if (HangarManager.CurrentHangar.HangarStyle == styleNo || prices[styleNo - 1]<1)
                    {
                        s = HangarMenu.SetSprite(Sprite.Tick_Large, HangarManager.CurrentHangar.HangarStyle == styleNo);
                    }
                }
                MenuItems.Add(new Menu_Item(t(1089923463u, null)+" " + styleNo, "HangarManager.SetHangarStyle", s, "HangarManager.ChangeHangarStyle", "", styleNo, prices[styleNo-1], prices));
            }
            HangarStyleMenu.MenuName = t(1089923463u,null);
            HangarStyleMenu.Parameters = new object[4] { "HangarManager.ChangeHangarStyle", HangarManager.OrigValue, 0, null };
            HangarStyleMenu.Items = MenuItems;
            HangarStyleMenu.Parent = HangarBaseMenu;
            HangarStyleMenu.UseDefaultTextures = false;
            HangarMenu.SetMenuActive(HangarStyleMenu, HangarManager.CurrentHangar.HangarStyle - 1);

        }
        public static void BedroomBlinds_Menu()
        {
            // Both blind options are free (-5).
            prices = new List<int> { -5, -5 };
            HangarManager.OrigBoolValue = HangarManager.CurrentHangar.BedroomBlinds;
            List<Menu_Item> MenuItems = new List<Menu_Item>
            {
                new Menu_Item(t(1775496816u,null), "HangarManager.SetBedroomBlinds",  getXtra(0,Convert.ToInt32(HangarManager.CurrentHangar.BedroomBlinds),0, Sprite.Tick_Large), "HangarManager.ChangeBlinds", "", 0, -5, prices),
                new Menu_Item(t(2625123096u,null), "HangarManager.SetBedroomBlinds",  getXtra(0,Convert.ToInt32(HangarManager.CurrentHangar.BedroomBlinds),1, Sprite.Tick_Large), "HangarManager.ChangeBlinds", "", 1,  -5, prices),

            };
            BlindsMenu.MenuName = t(3271027919u,null);
            BlindsMenu.Items = MenuItems;
            // Stores the bool at open as an int so that it matches the integer row values.
            BlindsMenu.Parameters = new object[] { "HangarManager.ChangeBlinds", Convert.ToInt32(HangarManager.OrigBoolValue), 0, null };
            BlindsMenu.Parent = HangarBaseMenu;
            BlindsMenu.UseDefaultTextures = false;
            HangarMenu.SetMenuActive(BlindsMenu, Convert.ToInt32(HangarManager.CurrentHangar.BedroomBlinds));
        }
        public static void BedroomStyle_Menu()
        {
            // Three bedroom types: stock (0), 23500 and 37500. Values equal row indexes.
            prices = new List<int> { -5, 23500,  37500 };
            HangarManager.OrigValue = HangarManager.CurrentHangar.BedroomType;
            List<Menu_Item> MenuItems = new List<Menu_Item>
            {
                new Menu_Item(t(3114486305u,null),  "HangarManager.SetBedroomType",  getXtra(-5,HangarManager.CurrentHangar.BedroomType,0, Sprite.Tick_Large), "HangarManager.ChangeBedroomType", "", 0, -5, prices),
                new Menu_Item(t(3523520027u,null),  "HangarManager.SetBedroomType",  getXtra(23500,HangarManager.CurrentHangar.BedroomType,1, Sprite.Tick_Large), "HangarManager.ChangeBedroomType", "", 1,  23500, prices),
                new Menu_Item(t(1004805855u,null),  "HangarManager.SetBedroomType",  getXtra(37500,HangarManager.CurrentHangar.BedroomType,2, Sprite.Tick_Large), "HangarManager.ChangeBedroomType", "", 2,  37500, prices),

            };
            
            BedroomMenu.MenuName = t(1390136175u,null);
            BedroomMenu.Items = MenuItems;
            BedroomMenu.Parameters = new object[] { "HangarManager.ChangeBedroomType", HangarManager.OrigValue, 0, null };
            BedroomMenu.Parent = HangarBaseMenu;
            BedroomMenu.UseDefaultTextures = false;
            HangarMenu.SetMenuActive(BedroomMenu, HangarManager.CurrentHangar.BedroomType);
        }
        #endregion

        public static Menu HangarManageMenu = new Menu();
        /// <summary>
        /// Lists the aircraft in the active hangar, one row per bay, for managing them.
        /// Config.ActiveHangar is used as a one-based index into HangarManager.Hangars.
        /// </summary>
        public static void BuildManageAircraft()
        {
            HangarMenu.Base_Menu = HangarManageMenu;
            List<Menu_Item> MenuItems = new List<Menu_Item>();
            Hangar manageHangar = HangarManager.Hangars[Config.ActiveHangar - 1];
            // Scans bay indexes 0 to 11 of that hangar.
            for (int bayNo = 0; bayNo < 12; bayNo++)
            {
                string s = "Empty";
                if (manageHangar.HangarBays[bayNo].HasVehicle)
                {
                    s = "Unavailable";
                    if (manageHangar.HangarBays[bayNo].Vehicle != null) { s = manageHangar.HangarBays[bayNo].Vehicle.FriendlyName; }
                }
                // A bay is listed only when it is flagged as holding a vehicle and its Vehicle
                // object is present. The row shows the vehicle's FriendlyName and carries the bay
                // index.
                if (s != "Empty" && s != "Unavailable")
                {
                    MenuItems.Add(new Menu_Item(s, "", bayNo));
                }
            }
            // With nothing to list, no menu is shown. Control goes back to the player, the hangar
            // camera is switched off and rendering returns to the gameplay camera. SwapState
            // becomes -1 and the menu is hidden.
            if (MenuItems.Count == 0)
            {
                Game.Player.Character.FreezePosition = false;
                Game.Player.CanControlCharacter = true;
                HangarManager.HangarCamActive = false;
                HangarManager.HangarCamera.IsActive = false;
                World.RenderingCamera = null;
                HangarManager.SwapState = -1;
                HangarMenu.ToggleMenu = false;
                HangarMenu.MenuShowing = false;
            }
            else
            {
                HangarManageMenu.MenuName = t(2977447354u,null);
                HangarManageMenu.Items = MenuItems;
                HangarManageMenu.Parent = null;
                // The texture flag is set on whichever menu is HangarMenu.ControlMenu at this
                // moment.
                HangarMenu.ControlMenu.UseDefaultTextures = false;
            }
        }
        /// <summary>
        /// Lists the owned hangars that have at least one bay flagged HasVehicle. Each row opens
        /// ListAircraft and passes the Hangar object as its argument.
        /// </summary>
        public static void ListHangars()
        {
            List<Menu_Item> MenuItems = new List<Menu_Item>();
            foreach(Hangar h in HangarManager.Hangars)
            {
                if (h.isOwned)
                {
                    int HasVeh = 0;
                    foreach(HangarBay b in h.HangarBays)
                    {
                        if(b.HasVehicle) { HasVeh += 1; }
                    }
                    if (HasVeh > 0)
                    {
                        string ttip = t(2754583585u);
                        MenuItems.Add(new Menu_Item(h.Name, "Menus.ListAircraft", SubMenu, null, ttip, false, h));
                    }
                }
            }
            // With no qualifying hangar, a single row that does nothing on selection (NullVoid) is
            // shown instead.
            if (MenuItems.Count == 0)
            {
                MenuItems.Add(new Menu_Item(t(3602654434u,null), "Menus.NullVoid", t(2622856454u,null)));
            }
            // While a vehicle is out of the hangar, a further row that calls
            // HangarManager.ResetOutvehicle is appended.
            if (HangarManager.outVehicle.Vehicle != null)
            {
                MenuItems.Add(new Menu_Item(t(1166917593u,null), "HangarManager.ResetOutvehicle", t(2060309963u), true, true, true, true));
            }
            ListHangarsMenu.MenuName = t(1607461312u,null);
            ListHangarsMenu.Items = MenuItems;
            ListHangarsMenu.Parent = null;
            // This list becomes both the base and the control menu, with its first row
            // highlighted, so it opens as a fresh top-level menu.
            HangarMenu.Base_Menu = ListHangarsMenu;
            HangarMenu.ControlMenu = HangarMenu.Base_Menu;
            HangarMenu.ControlMenu.Selected_Item = 0;
            HangarMenu.ControlMenu.UseDefaultTextures = true;
        }
        /// <summary>
        /// Empty target for rows that must do nothing when chosen.
        /// </summary>
        public static void NullVoid()
        {
            
        }

        public static Menu ListHangarsMenu = new Menu();
        public static Menu ListAircraftMenu = new Menu();
        /// <summary>
        /// Rebuilds the rows from saved config rather than from live bays, and overwrites each
        /// bay's HasVehicle and Vname along the way.
        /// </summary>
        public static void ListAircraft(Hangar hangar)
        {
            List<Menu_Item> MenuItems = new List<Menu_Item>();
            int selectedBay = 0;
            foreach (HangarBay bay in hangar.HangarBays)
            {
                // Keys are built from IDs. For hangar ID 2 and bay 5, the section is "Hangar2" and
                // the keys are "Space_5" and "Veh_5_Name".
                string temp = Config.GetValue("Hangar"+hangar.ID, "Space_" + bay.BayID, null);
                string tempN = Config.GetValue("Hangar" + hangar.ID, "Veh_" + bay.BayID + "_Name", "",true);
                // A bay counts as occupied only when its saved entry is longer than 8 characters;
                // otherwise its flag is cleared and no row is added. The vehicle name comes from
                // AirCraft.GetVehicleName on the value that HangarManager.getInt reads from the
                // entry starting at position 8.
                if(temp != null && temp.Length > 8)
                {
                    bay.HasVehicle = true;
                    bay.Vname = AirCraft.GetVehicleName(HangarManager.getInt(temp, 8));
                    // A saved custom name, when present, replaces the looked-up name.
                    if (tempN != "" && tempN != null)
                    {
                        bay.Vname = tempN;
                    }
                    // While a vehicle is out, every row does nothing when chosen. The row whose
                    // name matches the out vehicle gets the lit player sprite and is highlighted.
                    // MenuItems.Count, read before Add, is that row's index.
                    if (HangarManager.outVehicle.Vehicle != null)
                    {
                        if (bay.Vname == HangarManager.outVehicle.VehicleName) { selectedBay = MenuItems.Count; }
                        MenuItems.Add(new Menu_Item(bay.Vname, "Menus.NullVoid", HangarMenu.SetSprite(Sprite.Player, bay.Vname == HangarManager.outVehicle.VehicleName), null, t(3243833761u)));
                    }
                    else
                    {
                        // When no vehicle is out, choosing a row requests that vehicle. It passes
                        // the zero-based hangar index (ID - 1) and the bay ID.
                        MenuItems.Add(new Menu_Item(bay.Vname, "AirCraft.RequestVehicle", HangarMenu.SetSprite(Sprite.Player, false),t(3439774445u), hangar.ID - 1, bay.BayID));
                    }
                }
                else
                {
                    bay.HasVehicle = false;
                }
            }
            ListAircraftMenu.MenuName = t(3166934018u,null);
            ListAircraftMenu.Parent = ListHangarsMenu;
            ListAircraftMenu.Items = MenuItems;
            ListAircraftMenu.SpriteAlpha = 0;
            ListAircraftMenu.UseDefaultTextures = true;
            HangarMenu.SetMenuActive(ListAircraftMenu, selectedBay);
        }

        public static Menu AircraftModMenu = new Menu();
        /// <summary>
        /// Root of the mod shop. Inserting at index 1 gives the order: respray, mod aircraft, exit
        /// mod shop, exit vehicle. The menu becomes ControlMenu directly, without SetMenuActive.
        /// </summary>
        public static void ModAircraftMenu()
        {
            List<Menu_Item> MenuItems = new List<Menu_Item>
            {
                new Menu_Item(t(3433401561u,null), "Menus.Respray", SubMenu, t(2152125599u,null)),
                new Menu_Item(t(2783701772u,null), "Menus.ExitModShop", t(96268605u,null)),
                new Menu_Item(t(3318171449u,null), "Menus.ExitVehicle", t(3032593783u,null))
            };
            MenuItems.Insert(1, new Menu_Item(t(3057183237u,null), "Menus.ModAircraft", SubMenu, t(4086162822u,null)));
            AircraftModMenu.Items = MenuItems;
            AircraftModMenu.MenuName = t(3731360646u,null);
            AircraftModMenu.Parent = null;
            AircraftModMenu.UseDefaultTextures = false;
            HangarMenu.ControlMenu = AircraftModMenu;

        }
        /// <summary>
        /// Expects the player to be in a vehicle, because CurrentVehicle is used directly.
        /// Unfreezes it and hides the menu.
        /// </summary>
        public static void ExitModShop()
        {
            Game.Player.Character.CurrentVehicle.FreezePosition = false;
            HangarMenu.MenuShowing = false;
        }
        /// <summary>
        /// Hides the menu, clears NotInVehicle, unfreezes the vehicle and turns its radio back on,
        /// then asks the player character to leave the vehicle (flag 0).
        /// </summary>
        public static void ExitVehicle()
        {
            HangarMenu.MenuShowing = false;
            HangarManager.NotInVehicle = false;
            Game.Player.Character.CurrentVehicle.FreezePosition = false;
            Game.Player.Character.CurrentVehicle.IsRadioEnabled = true;
            Function.Call(Hash.TASK_LEAVE_VEHICLE, Game.Player.Character, Game.Player.Character.CurrentVehicle, 0);
        }
        
        public static Menu PaintStyleMenu = new Menu();
        public static Menu PaintColourMenu = new Menu();
        /// <summary>
        /// Upper-case display names of aircraft that get no window tint row in ModAircraft.
        /// </summary>
        public static List<string> InValidAircraft = new List<string> { "SKYLIFT", "CARGOBOB", "MICROLIGHT" };
        public static void Respray()
        {
            List<string> Styles = new List<string> { "TITAN", "BESRA", "LAZER", "HYDRA" };
            // The primary and secondary rows go through PaintStyle with levels 0 and 1. The
            // pearlescent row skips that step and opens PaintColour directly with level 3 and
            // style 0 (the Metallic list).
            List<Menu_Item> items = new List<Menu_Item>
            {
                new Menu_Item(t(3762676584u,null), "Menus.PaintStyle", SubMenu, "", 0, false),
                new Menu_Item(t(4249645500u,null), "Menus.PaintStyle", SubMenu, "", 1, false),
                new Menu_Item(t(1700683650u,null), "Menus.PaintColour", SubMenu, "", 3, 0, 0, null)
            };
            Vehicle veh = AirCraft.GetVehicle();
            // The fade row carries the vehicle itself as the argument for SetFadeAmount.
            items.Add(new Menu_Item(t(1390280889u,null), "Menus.SetFadeAmount", SubMenu, t(712205129u,null), veh));
            PaintMenu.MenuName = t(1628678769u,null);
            PaintMenu.Items = items;
            PaintMenu.Parent = AircraftModMenu;
            PaintMenu.UseDefaultTextures = false;
            HangarMenu.SetMenuActive(PaintMenu, 0);

        }


        public static Menu PaintMenu = new Menu();
        public static void SetFadeAmount(Vehicle veh)
        {
            List<Menu_Item> items = new List<Menu_Item>();
            // Rounded to one decimal so that it can equal one of the row values f / 10. Example: a
            // fade of 0.34 becomes 0.3, which lights the brush on the 30% row. The highlight index
            // is then Convert.ToInt16(0.3 * 10) = 3.
            float origFade = (float)Math.Round(AirCraft.GetPaintFade(veh), 1);
            AirCraft.OrigFade = origFade;
            string spacer = "         ";
            // Eleven rows, from 0% to 100% in steps of 10. Each row applies f / 10, a value from
            // 0.0 to 1.0.
            for (float f = 0; f < 11; f++)
            {
                items.Add(new Menu_Item(spacer + f * 10.0f + "% "+t(3925236616u,null), "AirCraft.SetPaintFade", HangarMenu.SetSprite(Sprite.Brush, origFade == (f / 10)),  "AirCraft.ChangeFade", "", veh, f / 10));
            }

            // Unlike the style menus, this Parameters array has three entries: change method,
            // vehicle, fade at open.
            FadeMenu.Parameters = new object[3] { "AirCraft.ChangeFade", veh, AirCraft.OrigFade };
            FadeMenu.MenuName = t(2998355116u,null);
            FadeMenu.Items = items;
            FadeMenu.Parent = PaintMenu;
            FadeMenu.UseDefaultTextures = false;
            HangarMenu.SetMenuActive(FadeMenu, Convert.ToInt16(AirCraft.OrigFade * 10));
        }

        public static Menu FadeMenu = new Menu();
        /// <summary>
        /// Level is used both as a VehicleColourType and as the index into the style names below.
        /// With rebuild true, the colour captured earlier is kept and the menu is not activated
        /// again.
        /// </summary>
        public static void PaintStyle(int Level, bool rebuild = false)
        {
            List<string> items = new List<string> { t(303108068u,null), t(3384035740u,null), t(3095366650u,null) };
            if (!rebuild) { AirCraft.OrigColor = AirCraft.GetVehicleColour((VehicleColourType)Level); }
            // When the captured colour equals 120, the same value the fourth row applies, the rows
            // get no change method.
            string s = AirCraft.OrigColor == 120 ? null : "AirCraft.ChangePaint";
            int basePrice = CalcPaintPrice(1200);
            // The first three rows open PaintColour with style 0, 1 or 2, matching the Metallic,
            // Matte and Metal lists. A row's brush is lit when the vehicle's current colour
            // appears in that list.
            List<Menu_Item> paintItems = new List<Menu_Item>
            {
                new Menu_Item(t(2204727143u,null), "Menus.PaintColour", HangarMenu.SetSprite(Sprite.Brush, PaintColours.Metallic.Find(p => p.ColourValue == AirCraft.GetVehicleColour((VehicleColourType)Level)) != null), s,"", Level, AirCraft.OrigColor, 0, null),
                new Menu_Item(t(1951049216u,null), "Menus.PaintColour", HangarMenu.SetSprite(Sprite.Brush, PaintColours.Matte.Find(p => p.ColourValue == AirCraft.GetVehicleColour((VehicleColourType)Level)) != null), s, "", Level, AirCraft.OrigColor, 1, null),
                new Menu_Item(t(2740125593u,null), "Menus.PaintColour", HangarMenu.SetSprite(Sprite.Brush, PaintColours.Metal.Find(p => p.ColourValue == AirCraft.GetVehicleColour((VehicleColourType)Level)) != null), s, "", Level, AirCraft.OrigColor, 2, null),
                new Menu_Item(t(1114790148u,null) ,  "AirCraft.PaintVehicle", getXtra(basePrice, AirCraft.GetVehicleColour((VehicleColourType)Level), 120, Sprite.Car), "AirCraft.ChangePaint", "", Level, 120, basePrice, new List<int> { -1, -1, -1, basePrice })
            };
            // Five entries here: change method, colour level, colour at open, 0, null.
            PaintStyleMenu.Parameters = new object[] { "AirCraft.ChangePaint", Level, AirCraft.OrigColor, 0, null };
            PaintStyleMenu.MenuName = t(3537908086u,new List<string>(){ items[Level]});
            PaintStyleMenu.Items = paintItems;
            PaintStyleMenu.UseDefaultTextures = false;
            PaintStyleMenu.Parent = PaintMenu;
            if (!rebuild) { HangarMenu.SetMenuActive(PaintStyleMenu, 0); }
        }

        public static void PaintColour(int Level, int dummy, int Style, List<int> n = null )
        {
            // The menu object is reused, so its old rows are cleared instead of assigning a new
            // list.
            PaintColourMenu.Items.Clear();
            int colourCount = 0;
            VehicleColourType vehicleColourType = VehicleColourType.PrimaryColour;
            List<PaintColour> list = new List<PaintColour>();
            PaintColourMenu.Parent = PaintStyleMenu;
            string menuname = "";
            int price = 1000;
            List<int> qty = new List<int>();
            switch (Level)
            {
                case 0:
                    menuname = t(2247718407u, null);
                    vehicleColourType = VehicleColourType.PrimaryColour;
                    break;
                case 1:
                    menuname = t(4164098069u, null);
                    vehicleColourType = VehicleColourType.SecondaryColour;
                    break;
                case 2:
                    break;
                case 3:
                    menuname = t(2134929747u, null);
                    vehicleColourType = VehicleColourType.PearlescentColour;
                    price = 1000;
                    // Pearlescent is opened straight from PaintMenu by Respray, so it goes back
                    // there rather than to PaintStyleMenu.
                    PaintColourMenu.Parent = PaintMenu;
                    break;
            }
            // The base price for each style is divided by Level + 1 using integer division, then
            // scaled by vehicle length. Example: Matte for Level 1 gives 1000 / 2 = 500; Metallic
            // for Level 3 gives 650 / 4 = 162.
            switch (Style)
            {
                case 0:
                    colourCount = PaintColours.Metallic.Count;
                    list = PaintColours.Metallic;
                    price = 650 / (Level + 1);
                    break;
                case 1:
                    colourCount = PaintColours.Matte.Count;
                    list = PaintColours.Matte;
                    price = 1000 / (Level + 1);
                    break;
                case 2:
                    colourCount = PaintColours.Metal.Count;
                    list = PaintColours.Metal;
                    price = 900 / (Level + 1);
                    break;
            }
            price = CalcPaintPrice(price);
            // Every colour in the chosen palette shares one price, so the list repeats it
            // colourCount times.
            qty = Enumerable.Repeat(price, colourCount).ToList<int>();
            int origSelect = 0;
            origSelect = list.FindIndex(p => p.ColourValue == AirCraft.GetVehicleColour((VehicleColourType)Level));
            // A colour not found in the palette gives -1, which falls back to row 0. The loop
            // below still moves the highlight to any row whose value equals the captured colour.
            if (origSelect < 0 || origSelect > colourCount) { origSelect = 0; }
            for (int i = 0; i < colourCount; i++)
            {
                switch (Level)
                {
                    case 0:
                    case 1:
                        {
                            // The colour value itself is used as the translation key for the row
                            // label.
                            PaintColourMenu.Items.Add(new Menu_Item(t((uint)list[i].ColourValue,null), "AirCraft.PaintVehicle",  getXtra(price, AirCraft.OrigColor, list[i].ColourValue, Sprite.Car), "AirCraft.ChangePaint", "", Level, list[i].ColourValue, price, qty));
                            PaintColourMenu.Parameters = new object[5] { "AirCraft.ChangePaint", Level, AirCraft.OrigColor, 0, null };
                            break;
                        }
                    case 2:
                        break;
                    case 3:
                        {
                            // Pearlescent rows call PaintPearlescent and ChangePearlescent, and
                            // take no Level argument.
                            PaintColourMenu.Items.Add(new Menu_Item(t((uint)list[i].ColourValue, null), "AirCraft.PaintPearlescent", getXtra(price, AirCraft.OrigColor, list[i].ColourValue, Sprite.Car),  "AirCraft.ChangePearlescent", "", list[i].ColourValue, price, qty));
                            PaintColourMenu.Parameters = new object[4] { "AirCraft.ChangePearlescent", AirCraft.OrigColor, 0, null };
                            break;
                        }
                }
                if (AirCraft.OrigColor == list[i].ColourValue)
                {
                    origSelect = i;
                }
            }
            PaintColourMenu.MenuName = menuname;
            // Sets sprite alpha on whatever ControlMenu is current before SetMenuActive switches
            // to the colour menu.
            HangarMenu.ControlMenu.SpriteAlpha = 50;
            PaintColourMenu.UseDefaultTextures = false;
            HangarMenu.SetMenuActive(PaintColourMenu, origSelect);
        }
        /// <summary>
        /// Scales a base price by the model's Y dimension, its length. Example: 650 on a model 12.5
        /// long gives 8125. Convert.ToInt32 rounds halves to the nearest even number.
        /// </summary>
        private static int CalcPaintPrice(int price)
        {
            Vehicle veh = AirCraft.GetVehicle();
            Vector3 dims = veh.Model.GetDimensions();
            double finalPrice = price * Convert.ToDouble(dims.Y);
            return Convert.ToInt32(finalPrice);

        }

        public static Menu ModAircraft_Menu = new Menu();
        public static void ModAircraft()
        {
            Vehicle veh = AirCraft.GetVehicle();
            // Mod kit 0 is applied before the mod counts below are read.
            Function.Call(Hash.SET_VEHICLE_MOD_KIT, veh, 0);
            List<Menu_Item> items = new List<Menu_Item>();
            // modTypes, names and descriptions are matched by index. AddItem receives the
            // descriptions string as the row label and the names string as the tip.
            List<int> modTypes = new List<int> { 1, 3, 4, 10, 5, 9, 11, 12, 16, 48};
            List<string> names = new List<string> { t(1943956980u,null), t(3627695357u,null), t(856261464u,null), t(320927323u,null), t(1416033060u,null), t(407577055u,null), t(4185993762u,null), t(3617054561u,null), t(2655508562u,null), t(2518489893u,null) };
            List<string> descriptions = new List<string> {t(2309424980u,null), t(513782002u,null), t(3971859177u,null), t(1646046499u,null), t(3695192613u,null), t(3108286694u,null), t(321178074u,null), t(4213145855u,null), t(1927737204u,null), t(2153615120u,null) };
            // A row is added only for slots where the vehicle has at least one mod, so row
            // positions shift when slots are missing.
            for (int i = 0; i < modTypes.Count; i++)
            {
                items = AddItem(veh, items, descriptions[i], "Menus.ListMods", SubMenu, names[i], modTypes[i]);
            }
            // For the MICROLIGHT the second row gets a different label.
            if (veh.DisplayName.ToUpper() == "MICROLIGHT") { items[1].ItemName = t(525029654u,null); }
            // A livery row is offered only when mod slot 48 has no options and the vehicle has
            // more than one livery.
            if (Function.Call<int>(Hash.GET_NUM_VEHICLE_MODS, veh, 48) < 1) // add livery, if available
            {
                int liveries = veh.LiveryCount;
                if (liveries > 1)
                {
                    items.Add(new Menu_Item(t(2153615120u,null), "Menus.AircraftLivery", SubMenu, t(2518489893u,null)));
                }

            }
            if (!InValidAircraft.Contains(veh.DisplayName.ToUpper())) { items.Add(new Menu_Item(t(19519404u,null), "Menus.WindowTint", SubMenu, t(1592836941u,null))); }
            ModAircraft_Menu.UseDefaultTextures = false;
            ModAircraft_Menu.MenuName = t(3731360646u,null);
            ModAircraft_Menu.Items = items;
            ModAircraft_Menu.Parent = AircraftModMenu;
            HangarMenu.SetMenuActive(ModAircraft_Menu, 0);
        }
        /// <summary>
        /// Appends a ListMods row for the slot only when the vehicle has mods of that type, and
        /// returns the same list it was given.
        /// </summary>
        private static List<Menu_Item> AddItem(Vehicle V, List<Menu_Item> menuItems, string name, string method, string extra, string tip, int type)
        {
            if (Function.Call<int>(Hash.GET_NUM_VEHICLE_MODS, V, type) > 0)
            {
                menuItems.Add(new Menu_Item(name, method,  extra, tip, type));
            }
            return menuItems;
        }
        public static Menu LiveryMenu = new Menu();
        public static void AircraftLivery()
        {
            Vehicle V = AirCraft.GetVehicle();
            if (V != null)
            {
                int liveryCount = V.LiveryCount;
                List<Menu_Item> items = new List<Menu_Item>();
                string str = t(2923856657u,null) + " ";
                string label = "";
                List<int> qty = new List<int>();
                AirCraft.OrigLivery = V.Livery;
                // Clamps the highlight to the last livery. Example: LiveryCount 4 with Livery 6
                // gives row 3.
                LiveryMenu.Selected_Item = V.Livery < V.LiveryCount ? V.Livery : V.LiveryCount - 1;
                int price = 0;
                for (int i = 0; i < liveryCount; i++)
                {
                    str = Function.Call<string>(Hash.GET_LIVERY_NAME, V, i);
                    label = Function.Call<string>(Hash.GET_LABEL_TEXT, str);

                    // Falls back to a numbered name (starting at 1) when the game returns no label
                    // text or "NULL".
                    string s = (label != null && label != "NULL") ? label : t(2923856657u,null) + " " + (i + 1);

                    // Each livery is priced from the model hash and the length of its shown name,
                    // capped at 7000.
                    price = GetPrice(V.Model.Hash, s.Length, 7000);
                    qty.Add(price);
                    items.Add(new Menu_Item(s, "AirCraft.SetLivery", getXtra(price,V.Livery,i, Sprite.Car), "AirCraft.ChangeLivery", "", i, price, qty));
                }
                LiveryMenu.MenuName = t(3431282716u,null);
                LiveryMenu.Items = items;
                LiveryMenu.UseDefaultTextures = false;
                LiveryMenu.Parent = ModAircraft_Menu;
                LiveryMenu.Parameters = new object[4] { "AirCraft.ChangeLivery", AirCraft.OrigLivery, 0, null };
                HangarMenu.SetMenuActive(LiveryMenu, LiveryMenu.Selected_Item);
            }
        }
        public static Menu TintsMenu = new Menu();
        public static Menu ListModsMenu = new Menu();
        /// <summary>
        /// Each entry's first character is read as a tint number and the rest is the label. Index 0
        /// is an empty placeholder that WindowTint skips.
        /// </summary>
        private static List<string> Tints = new List<string> { "", t(3018493062u,null), t(89677189u,null), t(1607012829u,null), t(191087468u,null) };
        public static void WindowTint()
        {
            List<Menu_Item> Items = new List<Menu_Item>();
            int origTint = AirCraft.GetTint();
            AirCraft.OrigTint = origTint;
            int price = 0;
            // The first price entry is -5 when no tint is fitted and -4 otherwise. The other tints
            // cost 200, 450, 700 and 900 in order.
            int _price = origTint == 0 ? -5 : -4;
            List<int> qty = new List<int> { _price, 200, 450, 700, 900 };
            // The no-tint row applies tint 0 and shows a tick when no tint is fitted.
            Items.Add(new Menu_Item(t(493038497u,null), "AirCraft.SetTint", HangarMenu.SetSprite(Sprite.Tick_Large, origTint == 0), "AirCraft.ChangeTint", "", 0, 0, qty));
            TintsMenu.Selected_Item = 0;
            for (int i = 0; i < 5; i++)
            {
                if (i > 0)
                {
                    // The first character must be a digit for Convert.ToInt16 to parse it. A match
                    // with the fitted tint moves the highlight to the row about to be added.
                    int tint = Convert.ToInt16(Tints[i].Substring(0, 1));
                    if (tint == origTint) { TintsMenu.Selected_Item = Items.Count; }
                    price = qty[i];
                    Items.Add(new Menu_Item(Tints[i].Substring(1), "AirCraft.SetTint",getXtra(price,origTint,tint, Sprite.Car), "AirCraft.ChangeTint", "", tint, price, qty));
                }

            }
            TintsMenu.MenuName = t(2160634137u,null);
            TintsMenu.UseDefaultTextures = false;
            TintsMenu.Items = Items;
            TintsMenu.Parameters = new object[4] { "AirCraft.ChangeTint", AirCraft.OrigTint, 0, null };
            TintsMenu.Parent = ModAircraft_Menu;
            HangarMenu.SetMenuActive(TintsMenu, TintsMenu.Selected_Item);
        }
        /// <summary>
        /// Lists the options for one mod slot. Rows take their prices from qty. qty[0] holds -5
        /// when no mod is fitted and -4 otherwise; each priced option then appends its price, so
        /// option i's price sits at qty[i + 1] when every label is valid.
        /// </summary>
        public static void ListMods(int type)
        {

            List<Menu_Item> Items = new List<Menu_Item>();
            Vehicle veh = AirCraft.GetVehicle();
            Function.Call(Hash.SET_VEHICLE_MOD_KIT, veh.Handle, 0);
            int count = Function.Call<int>(Hash.GET_NUM_VEHICLE_MODS, veh, type);
            int selectedIx = Function.Call<int>(Hash.GET_VEHICLE_MOD, veh, type);
            int origSelect = selectedIx == -1 ? -5 : -4;
            List<int> qty = new List<int> { origSelect };
            int price = 0;
            // An index below -1 or above count is treated as no mod fitted (-1).
            if (selectedIx < -1 || selectedIx > count)
            {
                selectedIx = -1;
            }
            AirCraft.OrigModType = type;
            AirCraft.OrigModIndex = selectedIx;
            List<string> smokes = new List<string> { t(639566230u,null), t(1650227728u,null), t(1322078962u,null), t(16856919u,null) };
            List<string> wheelType = new List<string> { t(3074189554u,null), t(3813385344u,null), t(1582723835u,null) };
            List<string> paintColour = new List<string> { "20% " + t(1927737204u,null), "40% " + t(1927737204u,null), "60% " + t(1927737204u,null), "80% " + t(1927737204u,null), "100% " + t(1927737204u,null) };
            string modType = Function.Call<string>(Hash.GET_MOD_SLOT_NAME, veh, type);
            // Default Parameters. Slots 11, 12 and 16 set this to null when they fall back to
            // fixed lists.
            ListModsMenu.Parameters = new object[5] { "AirCraft.ChangeMod", AirCraft.OrigModType, AirCraft.OrigModIndex, 0, null };
            for (int i = 0; i < count; i++)
            {
                string str = Function.Call<string>(Hash.GET_MOD_TEXT_LABEL, veh, type, i);
                // Slots whose options have game labels are priced per slot. Slot 1 costs 1500,
                // slot 9 uses a fixed list by index, and slots 3, 4, 5, 10 and 48 use GetPrice
                // with their caps. Any other slot keeps the previous price.
                if (str != null && str.Length > 1)
                {
                    string _str = Function.Call<string>(Hash.GET_LABEL_TEXT, str);
                    switch (type)
                    {
                        case 1:
                            {
                                price = 1500;
                                break;
                            }
                        case 3:
                            {
                                price = GetPrice(veh.Model.Hash, _str.Length, 10000);
                                break;
                            }
                        case 4:
                            {
                                price = GetPrice(veh.Model.Hash, _str.Length, 24000);
                                break;
                            }
                        case 5:
                            {
                                price = GetPrice(veh.Model.Hash, _str.Length, 60000);
                                break;
                            }
                        case 9:
                            {
                                List<int> priceList = new List<int> { 1200, 900, 1500, 1625 };
                                price = priceList[i];
                                break;
                            }
                        case 10:
                            {
                                price = GetPrice(veh.Model.Hash, _str.Length, 75000);
                                break;
                            }
                        case 48:
                            {
                                price = GetPrice(veh.Model.Hash, _str.Length, 30000);
                                break;
                            }
                    }
                    qty.Add(price);
                    if (type != 9)
                    {
                        // getXtra compares i with selectedIx; the comparison does not depend on
                        // argument order.
                        Items.Add(new Menu_Item(_str, "AirCraft.SetMod",getXtra(price,i,selectedIx, Sprite.Car),"AirCraft.ChangeMod", "", type, i, qty[i + 1], qty));
                    }
                    else // do bomb stuff
                    {
                        // Slot 9 (bombs) finds the bay holding the player's current vehicle by
                        // handle. Its BayID is then used as the index into HangarBays.
                        int HangarNo = -1;
                        foreach (HangarBay b in HangarManager.CurrentHangar.HangarBays)
                        {
                            if (b.HasVehicle && b.Handle == Game.Player.Character.CurrentVehicle.Handle) { HangarNo = b.BayID; }
                        }
                        int bombCount = 0; string bombName = i == selectedIx ? "»" + _str : _str;
                        if (HangarNo != -1 && HangarManager.CurrentHangar.HangarBays[HangarNo].Bomb_Types[i] != BombType.None)
                        {
                            bombCount = HangarManager.CurrentHangar.HangarBays[HangarNo].BombCounts[i];
                            // Example: option 2 of 4 loaded bombs becomes "Name [4/" + MaxBombs +
                            // "]". When it is the fitted option it becomes "»Name[4/" + MaxBombs +
                            // "]", without the space.
                            bombName = i == selectedIx ? "»" + _str + "[" + bombCount + "/" + Config.MaxBombs + "]" : _str + " [" + bombCount + "/" + Config.MaxBombs + "]";
                        }
                        // Bomb rows are added only when the vehicle was found in a bay. Their
                        // price column uses no sprite.
                        if (HangarNo != -1) { Items.Add(new Menu_Item(bombName, "AirCraft.SetBomb", getXtra(price,i,selectedIx, Sprite.None), null, "", HangarNo, i, qty[i + 1], qty)); }
                    }

                    // The +1 allows for the no-mod row inserted at the top later.
                    ListModsMenu.Selected_Item = selectedIx > -1 ? selectedIx + 1 : 0;
                }
                else
                {
                    // When options have no labels, slots 11, 12 and 16 use fixed names and prices.
                    // qty is replaced with the fixed list, so qty[i] is the option's own price
                    // here.
                    if (type == 11)
                    {
                        qty = new List<int>() { 4500, 6250, 9000, 16750 };
                        price = qty[i];
                        Items.Add(new Menu_Item(smokes[i], "AirCraft.SetMod", getXtra(price,i,selectedIx, Sprite.Car), null, "", type, i, price, qty));
                        ListModsMenu.Parameters = null;
                        ListModsMenu.Selected_Item = selectedIx > -1 ? selectedIx : 0;

                    }
                    if (type == 12)
                    {
                        qty = new List<int>() { 14750, 16250, 20000 };
                        price = qty[i];
                        Items.Add(new Menu_Item(wheelType[i], "AirCraft.SetMod", getXtra(price,i,selectedIx, Sprite.Car), "", type, i, price, qty));
                        ListModsMenu.Parameters = null;

                        ListModsMenu.Selected_Item = selectedIx > -1 ? selectedIx : 0;
                    }
                    if (type == 16)
                    {
                        qty = new List<int>() { 2800, 6250, 10000, 17500, 25000 };
                        price = qty[i];
                        Items.Add(new Menu_Item(paintColour[i], "AirCraft.SetMod", getXtra(price,i,selectedIx, Sprite.Car), "", type, i, price, qty));
                        ListModsMenu.Parameters = null;
                        ListModsMenu.Selected_Item = selectedIx > -1 ? selectedIx : 0;
                    }
                }
            }
            // The other slots get a no-mod row (value -1) at the top, so a fitted index moves down
            // by one. Its tick is lit only when no mod is fitted and the plate does not start with
            // "X".
            if (type != 11 && type != 12 && type != 16)
            {
                if (selectedIx > -1) { selectedIx += 1; }
                Items.Insert(0, new Menu_Item(t(1007540054u,null), "AirCraft.SetMod", HangarMenu.SetSprite(Sprite.Tick_Large,selectedIx==-1 && veh.NumberPlate.Substring(0, 1) != "X"), "AirCraft.ChangeMod", "", type, -1, 0, qty));
            }
            if (type == 1)
            {
                int smokeNo = 0;
                // qty has one entry per row added so far, so firstSmokeRow is the row the first
                // smoke colour lands on.
                int firstSmokeRow = qty.Count;
                foreach (SmokeColor sc in CounterMeasures.SmokeColors)
                {
                    // Smoke n costs 1000 + 100n, multiplied by 1.75 when the vehicle has wing tips
                    // or ailerons. Example: n = 2 gives 1200, or 2100 with the multiplier.
                    price = 1000 + smokeNo * 100;
                    if (Bomb_Control.HasWingTips(veh) || Bomb_Control.HasAileron(veh))
                    { price = (int)Math.Round(price * 1.75f, 0); }
                    qty.Add(price);
                    // The second plate character is read as one hex digit giving the smoke colour
                    // index, for example "XA" gives 10. It counts only when the first character is
                    // "X" and that character is a hex digit, otherwise it becomes -1.
                    string s = "0x" + veh.NumberPlate.Substring(1, 1);
                    int smokeIndex = veh.NumberPlate.Substring(0, 1) == "X" && CounterMeasures.isHex(veh.NumberPlate.Substring(1, 1)) ? Convert.ToInt32(s, 16) : -1;
                    if (smokeNo == smokeIndex)
                    {
                        selectedIx = firstSmokeRow + smokeNo;
                    }
                    Items.Add(new Menu_Item(sc.Name, "AirCraft.SetSmoke", getXtra(price,smokeNo,smokeIndex, Sprite.Car), null, "", smokeNo, price, qty));
                    smokeNo += 1;
                }
            }
            ListModsMenu.UseDefaultTextures = false;
            ListModsMenu.MenuName = t(962344676u,null);
            ListModsMenu.Items = Items;
            ListModsMenu.Parent = ModAircraft_Menu;
            // selectedIx is now a row index, shifted by the no-mod row or set to a smoke row.
            HangarMenu.SetMenuActive(ListModsMenu, selectedIx);
        }
        /// <summary>
        /// Builds a row's extra column. With NoFreeUpgrades on, a positive price shows as currency
        /// and any other price shows an unlit sprite. With it off, the sprite is lit when the two
        /// values match. Example: a price of 6000 on a row that is not current shows the currency
        /// text. A matching row with a non-Car sprite always shows the lit sprite; with the Car
        /// sprite it keeps the text above.
        /// </summary>
        private static string getXtra(int price, int selItem, int curItem, Sprite sprite=Sprite.Car)
        {
            string xtra = Config.NoFreeUpgrades ? (price > 0 ?  Banking.ToCurrency(price) : HangarMenu.SetSprite(sprite, false)) : HangarMenu.SetSprite(sprite, selItem == curItem);
            return selItem == curItem ? (sprite != Sprite.Car) ? HangarMenu.SetSprite(sprite,true) : xtra : xtra;
        }
        /// <summary>
        /// Makes a price from a model hash. Example: a hash of 2,000,000,000 with multiplier 8
        /// gives 80000. Against a cap of 24000 it is divided by 10 to give 8000.
        /// </summary>
        private static int GetPrice(int hash, int multiplier, int MaxValue = 5000)
        {
            hash = Math.Abs(hash);
            double d = Math.Round(hash / 200000.0 * multiplier, 0);
            // Divides by ten until the value is no more than MaxValue, so the result keeps its
            // leading digits.
            while (d > MaxValue)
            {
                d /= 10.0;
            }
            return Convert.ToInt32(d);
        }



    }
}
