/*
 * Draws and drives an in-game hangar menu. Once a second it refreshes the player index and
 * character name; while MenuShowing is set it redraws the active menu and reads menu input each
 * tick. Near set hangar spots it shows a context prompt, and pressing it builds a menu and opens
 * it. State lives in static fields (ControlMenu, Base_Menu and the flags) that are shared with the
 * menu-building classes and with HangarManager. Items name their handlers as "Class.Method"
 * strings, which are resolved by reflection in the Hangars namespace when an item is selected,
 * highlighted or backed out of. ExtraInfo strings wrapped in '#' mark a sprite for the right edge
 * of a row.
 */
using System;
using GTA;
using GTA.Math;
using System.Windows.Forms;
using GTA.Native;
using System.Drawing;
using System.Reflection;
using GTAV_Functions;
using System.Collections.Generic;

namespace Hangars
{

    public class HangarMenu : Script
    {
        public HangarMenu()
        {
            // Regularly check for things like inputs
            Interval = 1;
            // An interval of 1 lets OnTickEvent run about every frame, which the menu needs
            // because its drawing lasts only one frame.
            Tick += OnTickEvent;
        }

        // Global Values
        int timer_1s = 0;
        /// <summary>
        /// Only a working value: DrawMenu recomputes it from the title texture before every use.
        /// </summary>
        float scale = 0.845f;
        /// <summary>
        /// Gates DrawMenu and CheckGamePad in OnTickEvent. Cancel at the root menu clears it, and
        /// leaving the hangar spots on foot clears it too.
        /// </summary>
        public static bool MenuShowing = false;
        /// <summary>
        /// Set while a menu opened from a context prompt is up. It hides both prompts so the same
        /// Context press cannot reopen a menu, and DrawMenu disables movement controls while it is
        /// set.
        /// </summary>
        public static bool ToggleMenu = false;
        /// <summary>
        /// While true, DrawMenu disables the vehicle-exit control. Cancel at the root menu clears
        /// it.
        /// </summary>
        public static bool VehModMenuOpen = false;
        /// <summary>
        /// The menu being drawn and navigated. Going back replaces it with its Parent, and
        /// SetMenuActive swaps it for a submenu.
        /// </summary>
        public static Menu ControlMenu = new Menu();
        /// <summary>
        /// The root menu. The builder calls run first, then it is assigned to ControlMenu.
        /// </summary>
        public static Menu Base_Menu = new Menu();

        /// <summary>
        /// Also an index into the three-entry PlayerColours list, so a value outside 0 to 2 throws
        /// inside DrawMenu, where its catch reports it.
        /// </summary>
        public static int PlayerID = GTAVFunctions.GetPlayerID(0); // Meaningless value sent to initialise variable
        /// <summary>
        /// Built into title texture names and the Player sprite name, so it is refreshed together
        /// with PlayerID.
        /// </summary>
        public static string PlayerName = GTAVFunctions.getCharacterName();

        /// <summary>
        /// Title and counter colours, indexed by PlayerID.
        /// </summary>
        List<Color> PlayerColours = new List<Color>() { Color.Aquamarine, Color.YellowGreen, Color.Orange };
        public Vector3 HangarEntry = new Vector3(-1149.777f, -3405.643f, 12.95f);

        // --- End Variables ---

        public void OnTickEvent(object sender, EventArgs e)
        {
            // GameTime is in milliseconds and timer_1s holds the next due time, so this block runs
            // at most once a second. Because timer_1s starts at 0, it runs on the first tick. For
            // example, at 5300 the next run is due at 6300.
            if(timer_1s <= Game.GameTime)
            {
                timer_1s = Game.GameTime + 1000; // Every second

                // A negative result leaves the previous PlayerID and PlayerName in place.
                int pid = GTAVFunctions.GetPlayerID(-1);

                if (pid > -1)
                {
                    PlayerID = pid;
                    PlayerName = GTAVFunctions.getCharacterName();
                }
            }

            if (MenuShowing)
            {
                // Do menu every tick
                DrawMenu(); // Draw the menu
                CheckGamePad(); // Check for menu control input
            }

            // Both context prompts are offered only while HangarManager reports the player inside
            // a hangar.
            if(HangarManager.InHangar) 
            {
                var player = Game.Player.Character;
                
                // Being near any one of the three spots offers the same style menus. The radii are
                // 1.25 for the hangar spot and 1.15 for the office and bedroom.
                if (player.IsInRangeOf(HangarManager.HangarLoc, 1.25f) || player.IsInRangeOf(HangarManager.OfficeLoc, 1.15f) || player.IsInRangeOf(HangarManager.BedroomLoc, 1.15f))
                {
                    if (!ToggleMenu)
                    {
                        // The translated prompt gets the context-button token substituted so the
                        // game shows the button icon.
                        GTAVFunctions.DisplayHelpTextThisFrame(Translations.Translate(66969394, new List<string>() { "~INPUT_CONTEXT~" }));

                        if (Game.IsControlJustPressed(2, GTA.Control.Context))
                        {
                            // The builder runs before ControlMenu is pointed at Base_Menu.
                            // UseDefaultTextures false selects the hangar title graphic in
                            // DrawMenu, and freezing the player keeps the character still while
                            // the menu is navigated.
                            Menus.BuildHangarStyleMenus();
                            ControlMenu = Base_Menu;
                            Base_Menu.UseDefaultTextures = false;
                            ControlMenu.UseDefaultTextures = false;
                            MenuShowing = true;
                            ToggleMenu = true;
                            HangarManager.InHangar = true;
                            Game.Player.Character.FreezePosition = true;
                        }
                    }
                }
                else
                {

                    // Walking away from the spots hides the menu, but it stays up while the player
                    // is in a vehicle.
                    if (!player.IsInVehicle()) MenuShowing = false;
                }

                // This prompt appears within 1.8 units of VehManage and only while
                // CurrentHangar.FreeSpaces is under 12. Once a menu is toggled, the menu here is
                // shown only while SwapState is -1.
                if (player.IsInRangeOf(HangarManager.VehManage, 1.8f) && HangarManager.CurrentHangar.FreeSpaces < 12)
                {
                    if (!ToggleMenu)
                    {
                        GTAVFunctions.DisplayHelpTextThisFrame(Translations.Translate(957168400, new List<string>() { "~INPUT_CONTEXT~" }));

                        if (Game.IsControlJustPressed(2, GTA.Control.Context))
                        {
                            Menus.BuildManageAircraft();
                            ControlMenu = Base_Menu;
                            ControlMenu.UseDefaultTextures = false;
                            MenuShowing = true;
                            ToggleMenu = true;
                            Game.Player.Character.FreezePosition = true;
                            // Marks the camera as in use so the else branch below can tear it down
                            // when the player leaves this spot.
                            HangarManager.HangarCamActive = true;
                        }
                    }
                    else MenuShowing = HangarManager.SwapState == -1;
                }
                else
                {
                    // On leaving the VehManage area with the camera active, the script camera is
                    // turned off, World.RenderingCamera set to null hands the view back to the
                    // game, SwapState returns to -1, and ToggleMenu is cleared so the prompts can
                    // show again.
                    if (HangarManager.HangarCamActive)
                    {
                        HangarManager.HangarCamActive = false;
                        HangarManager.HangarCamera.IsActive = false;
                        World.RenderingCamera = null;
                        HangarManager.SwapState = -1;
                        ToggleMenu = false;
                    }
                }
            }
        }

        /// <summary>
        /// Writes ExtraInfo onto the selected item. When ClearAll is set and the menu has more than
        /// one item, it first rewrites every item from parameters[0]. A string removes its first
        /// occurrence from each item's ExtraInfo, or replaces the ExtraInfo outright when it is
        /// empty or replace is true. A list of ints gives one value per item. The selected item is
        /// written last, so it always ends up with ExtraInfo.
        /// </summary>
        public static void UpdateSelected(string ExtraInfo, bool ClearAll = false, bool replace = false, params object[] parameters)
        {
            string text = "";
            string text2 = "";
            // Index is the negated list value: 0 maps to "", -1 to ">>", and -4 to
            // "#shop_tick_icon#".
            List<string> std_tick = new List<string>() { "", ">>", "#shop_makeup_icon_a#", "#shop_makeup_icon_b#", "#shop_tick_icon#", "#shop_tick_icon_x#" };

            if (ControlMenu.Items.Count > 1 & ClearAll)
            {
                // With ClearAll and more than one item, parameters[0] must be present and not
                // null.
                var toCheck = parameters[0].GetType();

                // The loop stops at ItemCount, which DrawMenu sets to the end of the visible
                // window rather than to Items.Count.
                for (int i = 0; i < ControlMenu.ItemCount; i ++)
                {
                    Menu_Item itm = ControlMenu.Items[i];

                    if (toCheck.Equals(typeof(string)))
                    {
                        string p1 = (string)parameters[0];
                        text2 = p1;

                        if (p1 != "" & !replace)
                        {
                            text2 = itm.ExtraInfo;

                            text = itm.ExtraInfo;
                            if (text.Contains(p1))
                            {
                                // Only the first match is cut. For example, removing " Owned" from
                                // "Jet Owned" leaves "Jet".
                                int p1_start = text.IndexOf(p1);
                                int p1_len = p1.Length;
                                text2 = text.Substring(0, p1_start) + text.Substring(p1_start + p1_len);
                            }
                        }
                        else
                        {
                            text2 = p1;
                        }
                    }

                    if (toCheck.IsGenericType)
                    {
                        List<int> vals = (List<int>)parameters[0];
                        // A positive value shows as currency. Zero or a negative value picks a
                        // std_tick entry, so the list needs an entry for every index the loop
                        // reaches.
                        text2 = vals[i] > 0 ? Banking.ToCurrency(vals[i]) : std_tick[vals[i] * -1];
                    }

                    ControlMenu.Items[i].ExtraInfo = text2;
                } // Set all item info to cleared values
            }

            ControlMenu.Items[ControlMenu.Selected_Item].ExtraInfo = ExtraInfo;
        }

        /// <summary>
        /// Each call draws one frame of the menu: the title sprite, the background, the name and
        /// position counter, the visible rows, a tip box for the selected item and scroll arrows.
        /// Any exception ends that frame's drawing with a notification instead of stopping the
        /// script.
        /// </summary>
        private void DrawMenu()
        {
            try// Catch errors leaking incomplete menus
            {

                // Disable vehicle exit while the vehicle menu is open
                if (VehModMenuOpen)
                {
                    Game.DisableControlThisFrame(2, GTA.Control.VehicleExit);
                }

                if (ToggleMenu)
                {
                    Game.DisableControlThisFrame(2, GTA.Control.MoveLeftRight);
                    Game.DisableControlThisFrame(2, GTA.Control.MoveUpDown);
                }

                // Default textures use a per-character title dictionary and a player colour;
                // otherwise the fixed hangar title is used in aquamarine.
                if (ControlMenu.UseDefaultTextures)
                {
                    ControlMenu.TextureDictionary = "ShopUI_Title_Graphics_" + PlayerName;
                    ControlMenu.TextureName = "ShopUI_Title_Graphics_" + PlayerName;
                    ControlMenu.TitleColour = PlayerColours[PlayerID];
                }
                else
                {
                    ControlMenu.TextureDictionary = "ShopUI_Title_sm_hangar";
                    ControlMenu.TextureName = "ShopUI_Title_sm_hangar";
                    ControlMenu.TitleColour = Color.Aquamarine;
                }

                // The scale is derived from the texture so the title sprite spans MenuWidth. The
                // sprite is centred at half that width.
                scale = GTAVFunctions.CalculateTextureScale(ControlMenu.TextureDictionary, ControlMenu.TextureName, ControlMenu.MenuWidth);

                GTAVFunctions.DrawSprite(ControlMenu.TextureDictionary, ControlMenu.TextureName, ControlMenu.MenuWidth * 0.5f, 0.05f, Color.White, scale, 255, 0);

                if (ControlMenu.Items.Count > 0)
                {
                    // These clamps repair the scroll state when a shorter menu replaces a longer
                    // one. For example, RootItem 8 with 5 items resets both RootItem and
                    // Selected_Item to 0.
                    if (ControlMenu.RootItem > ControlMenu.Items.Count - 1)
                    {
                        ControlMenu.RootItem = 0;
                        ControlMenu.Selected_Item = 0;
                    }

                    if (ControlMenu.Selected_Item < 0 || ControlMenu.Selected_Item > ControlMenu.Items.Count)
                    {
                        ControlMenu.Selected_Item = 0;
                        ControlMenu.RootItem = 0;
                    }

                    // Keeps the highlight inside the Max_Items-row window that starts at RootItem.
                    if (ControlMenu.Selected_Item < ControlMenu.RootItem || ControlMenu.Selected_Item > ControlMenu.RootItem + ControlMenu.Max_Items - 1)
                        ControlMenu.Selected_Item = ControlMenu.RootItem;

                    if (ControlMenu.RootItem > ControlMenu.Items.Count - 1)
                        ControlMenu.RootItem = ControlMenu.Items.Count - 1;


                    // lh is the row height in screen units. mhic is the number of rows drawn, and
                    // ItemCount is the index one past the last drawn item.
                    ControlMenu.lh = ControlMenu.LineHeight * ControlMenu.FontScale;
                    ControlMenu.mhic = ControlMenu.Items.Count;
                    ControlMenu.ItemCount = ControlMenu.Items.Count;

                    if (ControlMenu.Items.Count > ControlMenu.Max_Items)
                    {
                        // For example, 15 items with Max_Items 10 and RootItem 3 draws items 3 to
                        // 12 in 10 rows.
                        ControlMenu.ItemCount = ControlMenu.Max_Items + ControlMenu.RootItem - 1 + 1;
                        ControlMenu.mhic = ControlMenu.Max_Items;
                    }

                    ControlMenu.y = 0.1001f; // Starting Y
                    // The height is the rows times lh plus a FontScale-sized header. The extra
                    // 0.03 below leaves room for the scroll-arrow bar.
                    ControlMenu.h = ControlMenu.lh * ControlMenu.mhic + 0.0455f * ControlMenu.FontScale;

                    if (ControlMenu.Items.Count > ControlMenu.Max_Items)
                        ControlMenu.h += 0.03f;


                    GTAVFunctions.DrawRect(0.0f, ControlMenu.y, ControlMenu.MenuWidth, ControlMenu.h, ControlMenu.BackColour, ControlMenu.BackAlpha);

                    GTAVFunctions.DrawText(ControlMenu.MenuName.ToUpper(), 0.002f, ControlMenu.y + 0.002f, ControlMenu.TitleColour);

                    // An "n/total" counter is drawn only when there is more than one item.
                    if (ControlMenu.Items.Count > 1)
                        GTAVFunctions.DrawText((ControlMenu.Selected_Item + 1).ToString() + "/" + ControlMenu.Items.Count.ToString(), 0.19f, ControlMenu.y + 0.002f, PlayerColours[PlayerID]);

                    // Moves y past the title line to the first item row.
                    ControlMenu.y += 0.029f;

                    // z counts rows within the window, while i is the item index in the full list.
                    int z = 0;


                    for (int i = ControlMenu.RootItem; i < ControlMenu.ItemCount; i++)
                    {
                        Color tColour = Color.White;

                        // The selected row gets a white bar with black text.
                        if (z == ControlMenu.Selected_Item - ControlMenu.RootItem)
                        {
                            tColour = Color.Black;
                            GTAVFunctions.DrawRect(0.0f, ControlMenu.y + (ControlMenu.lh * z), ControlMenu.MenuWidth, ControlMenu.lh, Color.White, 200);

                            if (ControlMenu.Items[i].Tip != "")
                            {
                                // The tip is wrapped to about 34 characters per line and drawn in
                                // a box below the menu, sized by its line count.
                                List<string> lines = WordWrap(ControlMenu.Items[i].Tip, 34);
                                GTAVFunctions.DrawRect(0.0f, ControlMenu.h + 0.102f, ControlMenu.MenuWidth, (lines.Count * 0.0202f) + 0.009f, Color.Black, 150);

                                for (int j = 0; j < lines.Count; j++)
                                {
                                    if (lines[j].Length > 1) GTAVFunctions.DrawText(lines[j], 0.003f, ControlMenu.h + 0.105f + (j * (ControlMenu.lh * 0.7f)), Color.White);
                                }
                            }
                        }

                        GTAVFunctions.DrawText(ControlMenu.Items[i].ItemName, 0.002f, ControlMenu.y + (ControlMenu.lh * z), tColour, 0.45f * ControlMenu.FontScale);

                        if (ControlMenu.Items[i].ExtraInfo != "")
                        {
                            string text = ControlMenu.Items[i].ExtraInfo; string textureName = "";

                            // An ExtraInfo starting with '#' carries a texture name up to the next
                            // '#'. Any text after it is drawn with three spaces of padding to
                            // clear the sprite. For example, "#shop_tick_icon#Done" gives texture
                            // "shop_tick_icon" and text "   Done", while "#shop_box_tick#" alone
                            // becomes "#", so no text is drawn.
                            if (text.Substring(0, 1) == "#")
                            {
                                int len = text.IndexOf("#", 1);
                                textureName = text.Substring(1, len - 1);

                                if (text.Length > textureName.Length + 2) text = "   " + ControlMenu.Items[i].ExtraInfo.Substring(textureName.Length + 2);
                                else text = "#";
                                // Sprite Tick or Cross, with Left hand padding
                            }

                            if (text.Substring(0, 1) != "#") // Standard text
                            {
                                // The measured pixel width is divided by the screen width and
                                // halved, then subtracted from MenuWidth, so the text ends near
                                // the right edge.
                                float textWidth = GTAVFunctions.MeasureStringWidth(text, GTA.Font.ChaletLondon, ControlMenu.FontScale);

                                GTAVFunctions.DrawText(text, ControlMenu.MenuWidth - (textWidth / Game.ScreenResolution.Width * 0.5f), ControlMenu.y + (ControlMenu.lh * z), tColour, 0.45f * ControlMenu.FontScale);
                            }

                            if (textureName != "") // Insert Tick or Cross before ExtraInfo
                            {
                                int SpriteAlpha = 255;

                                // Names ending in _b or _x are drawn at the menu's SpriteAlpha. An
                                // _x suffix is removed first, so "shop_tick_icon_x" draws
                                // "shop_tick_icon".
                                if (textureName.Substring(textureName.Length - 2, 2) == "_b" || textureName.Substring(textureName.Length - 2, 2) == "_x") // If this is shop_box_ then only match if last two chars are _b or _x
                                {
                                    if (textureName.Substring(textureName.Length - 2, 2) == "_x") textureName = textureName.Substring(0, textureName.Length - 2); // Change texture to highlighted when selected

                                    SpriteAlpha = ControlMenu.SpriteAlpha;

                                    if (TextLib != "commonmenu") textureName = textureName.Substring(0, textureName.Length - 2);
                                }

                                // The sprite sits just inside the right edge, centred vertically
                                // in its row, at a fixed scale of 0.65.
                                GTAVFunctions.DrawSprite(TextLib, textureName, ControlMenu.MenuWidth - 0.010f, ControlMenu.y + (ControlMenu.lh * z) + (ControlMenu.lh / 2), Color.White, 0.65f, SpriteAlpha, 0);
                            }
                        }

                        z++;
                    }

                    if (ControlMenu.Items.Count > ControlMenu.Max_Items)
                    {
                        // When the list is longer than one window, a grey bar with up and down
                        // arrows is drawn under the last row.
                        GTAVFunctions.DrawRect(0.0f, ControlMenu.y + ((ControlMenu.Max_Items + 1) * ControlMenu.lh) - 0.025f, ControlMenu.MenuWidth, 0.033f, Color.FromArgb(50, 50, 50), 100);
                        GTAVFunctions.DrawSprite("CommonMenu", "shop_arrows_upanddown", ControlMenu.MenuWidth / 2.24f, ControlMenu.y + (ControlMenu.Max_Items + 1) * ControlMenu.lh - 0.01f, Color.White, 0.60f, 255, 0);
                    }
                }
            }
            catch(Exception ex)
            {
                UI.Notify("Error: " + ex.Message);
            }
        }

        /// <summary>
        /// Called every frame from CheckGamePad, so these game actions stay blocked for as long as
        /// the menu is shown.
        /// </summary>
        void DisableControl()
        {
            GTAVFunctions.DisableControl(GameControl.B_Reload, -1);
            GTAVFunctions.DisableControl(GameControl.B_LightMeleeAttack, -1);
            GTAVFunctions.DisableControl(GameControl.LeftBumper, -1);
            GTAVFunctions.DisableControl(GameControl.B_Reload, -1);
            GTAVFunctions.DisableControl(GameControl.B_VehicleCinematicCamera, -1);
            GTAVFunctions.DisableControl(GameControl.DpadUp, -1);
            GTAVFunctions.DisableControl(GameControl.DpadDown, -1);
            // VehicleFlyAttack has no GameControl member, so it is passed by number.
            GTAVFunctions.DisableControl(GameControl._UseNumber, (int)GTA.Control.VehicleFlyAttack);
        }

        /// <summary>
        /// Reads menu input for the frame. Up and Down wrap around the list and scroll the window,
        /// then run the new item's MethodOnUpdate. Accept runs MethodOnSelect, and Cancel either
        /// closes the root menu or returns to the parent.
        /// </summary>
        public void CheckGamePad()
        {
            DisableControl();

            if (Game.IsDisabledControlJustReleased(2, GTA.Control.FrontendUp))
            {
                ControlMenu.Selected_Item--;
                Game.PlaySound("NAV_UP_DOWN", "HUD_FRONTEND_DEFAULT_SOUNDSET");

                // Up example with 15 items and Max_Items 10, starting at item 0 with RootItem 0:
                // RootItem becomes -1 and wraps to 5, and Selected_Item wraps to 14, showing items
                // 5 to 14.
                if (ControlMenu.Selected_Item < ControlMenu.RootItem)
                {
                    if (ControlMenu.Items.Count > ControlMenu.Max_Items)
                    {
                        ControlMenu.RootItem--;

                        if (ControlMenu.RootItem < 0)
                        {
                            ControlMenu.RootItem = ControlMenu.Items.Count - ControlMenu.Max_Items;
                        }
                    }
                    else ControlMenu.RootItem = 0;
                }

                if (ControlMenu.Selected_Item < 0)
                    ControlMenu.Selected_Item = (ControlMenu.Items.Count - 1);

                CheckMethod(ControlMenu.Items[ControlMenu.Selected_Item].MethodOnUpdate, ControlMenu.Items[ControlMenu.Selected_Item].Parameters);
            }

            if (Game.IsControlJustReleased(2, GTA.Control.FrontendDown))
            {
                ControlMenu.Selected_Item++;
                Game.PlaySound("NAV_UP_DOWN", "HUD_FRONTEND_DEFAULT_SOUNDSET");

                // Down example from item 14 with RootItem 5: Selected_Item becomes 15, RootItem 6
                // is past 5 and resets to 0, and Selected_Item wraps to 0.
                if (ControlMenu.Selected_Item > ControlMenu.RootItem + ControlMenu.Max_Items - 1)
                {
                    if (ControlMenu.Items.Count > ControlMenu.Max_Items)
                    {
                        ControlMenu.RootItem++;

                        if (ControlMenu.RootItem > (ControlMenu.Items.Count - ControlMenu.Max_Items))
                        {
                            ControlMenu.RootItem = 0;
                        }
                    }
                    else
                    ControlMenu.RootItem = 0;
                }

                if (ControlMenu.Selected_Item > ControlMenu.Items.Count - 1)
                    ControlMenu.Selected_Item = 0;

                CheckMethod(ControlMenu.Items[ControlMenu.Selected_Item].MethodOnUpdate, ControlMenu.Items[ControlMenu.Selected_Item].Parameters);
            }

            if (Game.IsControlJustPressed(2, GTA.Control.FrontendAccept))
            {
                // Accept acts only on a valid index with a non-empty handler name.
                if(ControlMenu.Selected_Item > -1 & ControlMenu.Selected_Item < ControlMenu.Items.Count)
                {
                    if (ControlMenu.Items[ControlMenu.Selected_Item].MethodOnSelect != "" && ControlMenu.Items[ControlMenu.Selected_Item].MethodOnSelect != null)
                    {
                        ChooseActivateMethod(ControlMenu.Items[ControlMenu.Selected_Item].MethodOnSelect, ControlMenu.Items[ControlMenu.Selected_Item].Parameters);
                        Game.PlaySound("SELECT", "HUD_FRONTEND_DEFAULT_SOUNDSET");
                    }
                }
            }

            if (Game.IsControlJustPressed(2, GTA.Control.FrontendCancel))
            {
                // With no Parent, Cancel closes the menu and restores player control, movement and
                // vehicle exit. It also clears the flags so the prompts can reopen a menu.
                if (ControlMenu.Parent == null)
                {
                    MenuShowing = false;
                    Game.Player.CanControlCharacter = true;
                    Game.Player.Character.FreezePosition = false;

                    GTAVFunctions.EnableControl(GameControl.Y_ExitVehicle, -1);
                    ToggleMenu = false;
                    VehModMenuOpen = false;
                    Game.PlaySound("QUIT", "HUD_FRONTEND_DEFAULT_SOUNDSET");
                }
                else
                {
                    // A child menu's Parameters, when set, hold a "Class.Method" string first, and
                    // that method is called on back with the remaining entries as its arguments.
                    if (ControlMenu.Parameters != null)
                    {
                        string methodToCall = (string)ControlMenu.Parameters[0];
                        object[] newParams = null;

                        if (ControlMenu.Parameters.Length > 1)
                        {
                            // Copies Parameters[1..] across. For example, {"Class.Method", 3,
                            // true} calls Method(3, true); a single entry calls it with no
                            // arguments.
                            newParams = new object[0];
                            Array.Resize(ref newParams, (ControlMenu.Parameters.Length - 1));
                            for (int i = 0; i < ControlMenu.Parameters.Length; i++)
                            {
                                if (i > 0)  newParams[i-1] = ControlMenu.Parameters[i];
                            }
                        }

                        ChooseActivateMethod(methodToCall, newParams);
                    }

                    // The parent becomes the active menu only after the back handler has run.
                    ControlMenu = ControlMenu.Parent;

                    Game.PlaySound("BACK", "HUD_FRONTEND_DEFAULT_SOUNDSET");
                }
            }

        }

        /// <summary>
        /// Runs a highlight-change handler. With one parameter or none, Params stays null and the
        /// parameterless overload is used. With more, the values are passed on, except that a
        /// leading bool is forced to true, so {false, 7} becomes {true, 7}.
        /// </summary>
        private void CheckMethod(string MethodToCheck, params object[] parameters)
        {
            if (MethodToCheck != "" && MethodToCheck != null) // Method to check when SelectedChanged
            {
                object[] Params = null;

                if (parameters.Length > 1)
                {
                    Array.Resize(ref Params, parameters.Length);
                    Params = parameters;

                    if (parameters[0].GetType() == typeof(bool))
                    {
                        // Add at least one true to boolean preview methods with previewall bool
                        Params = new object[0];
                        Array.Resize(ref Params, parameters.Length);
                        Params[0] = true;

                        for (int i = 0; i < parameters.Length; i++)
                        {
                            if (i > 0) Params[i] = parameters[i];
                        }
                    }
                }

                ChooseActivateMethod(MethodToCheck, Params);
            }
        }

        /// <summary>
        /// Opens a submenu with the given item highlighted. An empty menu is ignored and leaves
        /// ControlMenu unchanged, and a negative index falls back to 0.
        /// </summary>
        public static void SetMenuActive(Menu menu, int active = 0)
        {
            if (menu.Items.Count > 0)
            {
                ControlMenu = menu;

                if (active < 0) active = 0; // Fallback

                if (active > -1)
                {
                    ControlMenu.Selected_Item = active;
                    ControlMenu.RootItem = active;

                    // Pulls the window back so it does not run past the end of the list. For
                    // example, with 20 items, 10 rows and active 15, RootItem becomes 10.
                    if (ControlMenu.RootItem + ControlMenu.Max_Items > ControlMenu.Items.Count)
                    {
                        ControlMenu.RootItem = ControlMenu.Items.Count - ControlMenu.Max_Items;
                        if (ControlMenu.RootItem < 0)
                            ControlMenu.RootItem = 0;
                        // Prevent extra blank lines
                    }
                }
            }
        }


        /// <summary>
        /// Texture dictionary for row sprites drawn by DrawMenu. SetSprite resets it on every call.
        /// </summary>
        static string TextLib = "commonmenu";

        /// <summary>
        /// Returns a '#name#' token for ExtraInfo that DrawMenu parses into a sprite. selected
        /// picks the _a or tick variant and false picks the _b or blank one. Player builds the name
        /// from the lower-cased character name, and any other value returns "", so no sprite is
        /// drawn.
        /// </summary>
        public static string SetSprite(Sprite sprite, bool selected = true)
        {
            TextLib = "commonmenu";

            switch (sprite)
            {
                case Sprite.Car:
                    return selected ? "#shop_garage_icon_a#" : "#shop_garage_icon_b#";
                case Sprite.Bike:
                    return selected ? "#shop_garage_bike_icon_a#" : "#shop_garage_bike_icon_b#";
                case Sprite.Clothes:
                    return selected ? "#shop_clothing_icon_a#" : "#shop_clothing_icon_b#";
                case Sprite.Tick:
                    return selected ? "#shop_box_tick#" : "#shop_box_blank#";
                case Sprite.Tick_Black:
                    return selected ? "#shop_box_tickb#" : "#shop_box_blankb#";
                case Sprite.Cross:
                    return selected ? "#shop_box_cross#" : "#shop_box_blank#";
                case Sprite.Cross_Black:
                    return selected ? "#shop_box_crossb#" : "#shop_box_blankb#";
                case Sprite.Gun:
                    return selected ? "#shop_gunclub_icon_a#" : "#shop_gunclub_icon_b#";
                case Sprite.Barber:
                    return selected ? "#shop_barber_icon_a#" : "#shop_barber_icon_b#";
                case Sprite.Franklin:
                    return selected ? "#shop_franklin_icon_a#" : "#shop_franklin_icon_b#";
                case Sprite.Michael:
                    return selected ? "#shop_michael_icon_a#" : "#shop_michael_icon_b#";
                case Sprite.Trevor:
                    return selected ? "#shop_trevor_icon_a#" : "#shop_trevor_icon_b#";
                case Sprite.Player:
                    return selected ? "#shop_" + PlayerName.ToLower() + "_icon_a#" : "#shop_" + PlayerName.ToLower() + "_icon_b#";
                case Sprite.Brush:
                    return selected ? "#shop_makeup_icon_a#" : "#shop_makeup_icon_b#";
                case Sprite.Tick_Large:
                    return selected ? "#shop_tick_icon#" : "#shop_tick_icon_x#";
                default:
                    return "";
            }
        }

        /// <summary>
        /// A null parameter array selects the no-argument overload. Otherwise the array is passed
        /// as the invoked method's arguments.
        /// </summary>
        public void ChooseActivateMethod(string Method, params object[] parameters)
        {
            string[] ClassAndMethod = getClassAndMethod(Method);
            if (parameters != null) ActivateMenu(ClassAndMethod[0], ClassAndMethod[1], parameters);
            else ActivateMenu(ClassAndMethod[0], ClassAndMethod[1]);
        }

        private string[] getClassAndMethod(string methodOnSelect)
        {
            // The split is made at the last period, so "Sub.Class.Method" gives class "Sub.Class"
            // and method "Method". A missing or leading period is logged.
            int period = methodOnSelect.LastIndexOf('.');
            string[] output = {"", "" };
            // 0 Class, 1 Method
            if(period < 1) GTAVFunctions.Log("No Class supplied for :" + methodOnSelect, ".\\scripts\\ModMenuPlusErrors.log");

            output[0] = methodOnSelect.Substring(0, period);
            output[1] = methodOnSelect.Substring(period + 1);

            return output;
        }

        public void ActivateMenu(string MethodClass, string FunctionName)
        {
            // Type.GetType without an assembly name searches the calling assembly, so the class
            // must live under the Hangars namespace there. A new instance is made on every call,
            // which needs a public parameterless constructor, and instance fields do not carry
            // over between calls.
            Type type = Type.GetType("Hangars." + MethodClass);
            object instance = Activator.CreateInstance(type);
            // GetMethod finds a public method by name alone and throws if the name is overloaded.
            MethodInfo method = type.GetMethod(FunctionName);
            method.Invoke(instance, null);
        }

        public void ActivateMenu(string MethodClass, string FunctionName, params object[] parameters)
        {
            Type type = Type.GetType("Hangars." + MethodClass);

            object instance = Activator.CreateInstance(type);
            MethodInfo method = type.GetMethod(FunctionName);

            // Builds a comma-joined copy of the arguments for the error text. For example, (3,
            // true) gives "3,True,".
            object[] parameters2 = new object[parameters.Length];
            string text = "";

            for (int i = 0; i < parameters.Length; i ++)
            {
                parameters2[i] = parameters[i];
                text = text + parameters[i] + ",";
            }

            try
            {
                // Exceptions thrown inside the handler arrive wrapped by Invoke. They are shown
                // and logged along with the arguments, the method name and the argument count.
                method.Invoke(instance, parameters2);
            }
            catch (Exception ex)
            {
                UI.Notify(ex.Message + ":" + text + FunctionName);
                GTAVFunctions.Log(ex.Message + ":" + text + FunctionName + "=" + parameters.Length, ".\\scripts\\LogFile.log");
            }
        }

        /// <summary>
        /// Blocks this script, yielding one frame per attempt, until the audio bank request
        /// succeeds.
        /// </summary>
        public static void RequestScriptAudioBank(string name) // Get requested sounds
        {
            while (!Function.Call<bool>(Hash.REQUEST_SCRIPT_AUDIO_BANK, name, 0))
                Wait(0);
        }

        /// <summary>
        /// Splits at spaces and ends a line once it reaches LineLength, so a line can run past the
        /// limit by its last word. A lone "#" token forces a break and is dropped. For example,
        /// with LineLength 10, "alpha beta gamma" gives "alpha beta" and then "gamma ".
        /// </summary>
        public static List<string> WordWrap(string Line, int LineLength) // Text wrap (Lines > LineLength) split descriptions that are too long for specific line
        {
            string[] Lines = Line.Split(' ');

            List<string> Lines2 = new List<string>();
            string temp = "";

            foreach (string lne in Lines)
            {
                if (lne != "#")
                {
                    temp = temp + lne;
                    if (temp.Length < LineLength) temp = temp + " ";
                    else
                    {
                        Lines2.Add(temp);
                        temp = "";
                    }
                }
                else { if (temp.Length > 1) Lines2.Add(temp); temp = ""; }
            }

            // Keeps the trailing partial line, which may end with a space.
            if (temp != "") Lines2.Add(temp);

            return Lines2;
        }

        /// <summary>
        /// Looks up a game text label. A null result or the literal "NULL" becomes an empty string.
        /// </summary>
        public static string DecodeText(string text)
        {
            string temp = Function.Call<string>(Hash._GET_LABEL_TEXT, text);

            if (temp == null || temp == "NULL")
                temp = "";

            return temp;
        }
    }
}
