/*
 * Reads and changes the current protagonist's cash through game stats, and formats amounts as
 * currency text. GetPlayerID turns the character model into an index 0 to 2 that picks one of
 * three stat hashes, so GetCash and AddCash both rely on it and fall back to a zero balance or a
 * refused change for any other model. ProcessTransaction charges the player through AddCash only
 * when Config.NoFreeUpgrades is set, then refreshes the hangar menu's selected item. ToCurrency
 * builds the amount text used in AddCash's notification.
 */
using GTA;
using GTA.Native;
using GTAV_Functions;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Forms;

namespace Hangars
{
    public class Banking
    {
        // Get player ID (0 = Michael, 1 = Franklin, 2 = Trevor)
        private static int GetPlayerID()
        {
            Ped myPed = Game.Player.Character;
            // The index returned here must match the position of each character's stat hash in the
            // moneyHashes lists of GetCash and AddCash.
            switch ((uint)myPed.Model.Hash)
            {
                case (uint)PedHash.Michael:
                    return 0;
                case (uint)PedHash.Franklin:
                    return 1;
                case (uint)PedHash.Trevor:
                    return 2;
                default:
                    // Any other model gives -1, which callers treat as no usable balance.
                    return -1;
            }
        }

        // Get cash balance
        public static int GetCash()
        {
            int playerID = GetPlayerID();
            // The guard keeps -1 from indexing moneyHashes; a non-protagonist gets a balance of 0.
            if (playerID > -1)
            {
                List<uint> moneyHashes = new List<uint> { 0x324C31D, 0x44BD6982, 0x8D75047D };
                OutputArgument out1 = new OutputArgument();
                // The stat value is written into out1 and read back as an int.
                Function.Call(Hash.STAT_GET_INT, moneyHashes[playerID], out1, -1);
                return out1.GetResult<int>();
            }
            return 0;
        }

        // Add cash balance
        public static bool AddCash(int cash, bool SaveGame = true, bool Notify = false)
        {

            int playerID = GetPlayerID();
            // When the ped is not a protagonist, Continue starts false, so moneyHashes is never
            // indexed with -1, nothing is written and false is returned.
            bool Continue = (playerID > -1);
            List<uint> moneyHashes = new List<uint> { 0x324C31D, 0x44BD6982, 0x8D75047D };

            int currCash = GetCash();

            // Only withdrawals are checked; deposits are added with no upper limit. Example: a
            // balance of 500 with cash -800 gives -300, so the change is refused, a notification
            // is shown and false is returned.
            if (cash < 0)
            {
                if (currCash + cash < 0)
                {
                    Continue = false;
                    GTAVFunctions.Notify(Translations.Translate(2672398073u, null),
                        "Maze Bank", Translations.Translate(1648121086u, null), CHAR.Maze_Bank,
                        IconType.Cash_Icon, true, true);
                }
            }

            if (Continue)
            {
                // The new balance is written directly as the old one plus the change, e.g. 1000 +
                // (-250) = 750.
                Function.Call(Hash.STAT_SET_INT, moneyHashes[playerID], currCash + cash, true);

                if (SaveGame)
                {
                    Game.DoAutoSave();
                }

                if (Notify)
                {
                    // Math.Abs makes a withdrawal show as a positive amount, e.g. -250 becomes
                    // "$250" with the en-US format.
                    List<string> param = new List<string>
                    {
                        ToCurrency(Math.Abs(cash))
                    };

                    GTAVFunctions.Notify(Translations.Translate(3523809110u, param),
                        "Maze Bank", Translations.Translate(2695013055u, null), CHAR.Maze_Bank,
                        IconType.Cash_Icon, true, true);
                }

            }

            return Continue;
        }

        // Process transaction
        public static bool ProcessTransaction(Sprite sprite, int price = 0, List<int> prices = null, bool AlwaysShowSprite = false)
        {
            bool OK = true;
            // otherRows first holds the result of SetSprite; with NoFreeUpgrades it is replaced by
            // the prices list.
            object otherRows = HangarMenu.SetSprite(sprite, false);

            if (Config.NoFreeUpgrades)
            {
                otherRows = prices;
                // A price of 0 is never charged, even when NoFreeUpgrades is on.
                if (price > 0)
                {
                    OK = AddCash(-price, false, false);
                    // If the balance is too low, the method returns before the menu selection is
                    // updated.
                    if (!OK) return false;
                    Game.PlaySound("PROPERTY_PURCHASE", "HUD_AWARDS");
                    HangarControl.SaveReq = true;   // set flag to indicate need to save property changes
                }
            }

            // show sprite of selected item if required
            if (AlwaysShowSprite)
            {
                // With AlwaysShowSprite, the SetSprite result replaces the prices list assigned
                // above.
                otherRows = HangarMenu.SetSprite(sprite, false);
            }
            HangarMenu.UpdateSelected(HangarMenu.SetSprite(sprite, true), true, true, otherRows);

            return OK;
        }

        // Convert to currency
        public static string ToCurrency(int price)
        {
            string strCulture = "en-US";
            bool OK = false;

            NumberFormatInfo Nfi;

            // When LocalCur is off, en-US is used with user overrides disabled.
            if (Config.LocalCur)
            {
                int language = Function.Call<int>((Hash)0x2BDD44CC428A7EAE);
                List<string> Cultures = new List<string> { "en-US", "fr-FR", "de-DE", "it-IT", "es-ES", "pt-PT",
                                                            "pl-PL", "ru-RU", "ko-KR", "zh-CN", "ja-JP", "es-MX" };

                switch (language)
                {
                    // A first result of 0 to 11 indexes Cultures directly, e.g. 2 gives "de-DE".
                    case int n when (n > -1 && n < 12):
                        strCulture = Cultures[language];
                        break;
                    default:
                        // Otherwise a second call is tried, and its codes are mapped one by one
                        // below; any unlisted code falls back to en-US.
                        language = Function.Call<int>((Hash)0xA8AE43AEC1A61314);
                        switch (language)
                        {
                            case 12:
                                strCulture = "en-US";
                                OK = true;
                                break;
                            case 7:
                                strCulture = "fr-FR";
                                OK = true;
                                break;
                            case 22:
                                strCulture = "de-DE";
                                OK = true;
                                break;
                            case 21:
                                strCulture = "it-IT";
                                OK = true;
                                break;
                            case 9:
                                strCulture = "ja-JP";
                                OK = true;
                                break;
                            case 17:
                                strCulture = "ko-KR";
                                OK = true;
                                break;
                            case 16:
                                strCulture = "pt-PT";
                                OK = true;
                                break;
                            case 10:
                                strCulture = "es-ES";
                                OK = true;
                                break;
                            case 25:
                                strCulture = "ru-RU";
                                OK = true;
                                break;
                            default:
                                strCulture = "en-US";
                                OK = false;
                                break;
                        }
                        break;
                }
            }

            // OK is passed as useUserOverride, so it is true only when the second lookup matched a
            // listed code.
            Nfi = new CultureInfo(strCulture, OK).NumberFormat;

            // The group separator and decimal digits are forced for every culture, e.g. 1234567 in
            // en-US gives "$1,234,567".
            Nfi.CurrencyGroupSeparator = ",";
            Nfi.CurrencyDecimalDigits = 0;
            return price.ToString("C", Nfi);

        }
    }
}
