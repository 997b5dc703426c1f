/*
 * Spawns one random pickup at a given spot. Three parallel lists share one random index: the
 * pickup type, the custom model name whose hash gives the pickup its look, and the amount passed
 * with it. An entry added to one list must therefore go at the same position in the other two.
 */
using System.Collections.Generic;
using GTA;
using GTA.Math;
using GTA.Native;

namespace Hangars
{
    public class HangPickUp
    {
        public Pickup Pick_up; 
        public HangPickUp(Vector3 loc)
        {
            List<string> CustomPickups = new List<string> { "w_pi_pistol_mag2", "w_sb_smg_mag2", "w_ar_assaultrifle_mag2", "w_mg_combatmg_mag2", "w_sg_assaultshotgun_mag1", "w_sr_heavysniper_mag1", "w_lr_40mm", "w_lr_rpg_rocket", "w_ex_pe", "w_ex_grenadefrag", "prop_bodyarmour_06", "prop_security_case_01", "w_me_machette_lr", "w_me_nightstick", "w_me_crowbar", "w_pi_revolver", "W_PI_APPISTOL", "w_sb_microsmg", "w_sb_assaultsmg", "w_mg_combatmg", "w_ar_assaultrifle", "W_AR_CARBINERIFLE", "w_ar_bullpuprifle", "w_sr_heavysniper", "w_lr_rpg", "w_mg_minigun", "w_ar_assaultrifle_mag2" };
            List<H_PickUp> TypePickups = new List<H_PickUp> { H_PickUp.PICKUP_AMMO_PISTOL, H_PickUp.PICKUP_AMMO_SMG, H_PickUp.PICKUP_AMMO_RIFLE, H_PickUp.PICKUP_AMMO_MG, H_PickUp.PICKUP_AMMO_SHOTGUN, H_PickUp.PICKUP_AMMO_SNIPER, H_PickUp.PICKUP_AMMO_GRENADELAUNCHER_MP, H_PickUp.PICKUP_AMMO_RPG, H_PickUp.PICKUP_WEAPON_STICKYBOMB, H_PickUp.PICKUP_WEAPON_GRENADE, H_PickUp.PICKUP_ARMOUR_STANDARD, H_PickUp.PICKUP_MONEY_SECURITY_CASE, H_PickUp.PICKUP_WEAPON_MACHETE, H_PickUp.PICKUP_WEAPON_NIGHTSTICK, H_PickUp.PICKUP_WEAPON_CROWBAR, H_PickUp.PICKUP_WEAPON_REVOLVER, H_PickUp.PICKUP_WEAPON_APPISTOL, H_PickUp.PICKUP_WEAPON_MICROSMG, H_PickUp.PICKUP_WEAPON_ASSAULTSMG, H_PickUp.PICKUP_WEAPON_COMBATMG, H_PickUp.PICKUP_WEAPON_ASSAULTRIFLE, H_PickUp.PICKUP_WEAPON_CARBINERIFLE, H_PickUp.PICKUP_WEAPON_BULLPUPRIFLE, H_PickUp.PICKUP_WEAPON_HEAVYSNIPER, H_PickUp.PICKUP_WEAPON_RPG, H_PickUp.PICKUP_WEAPON_MINIGUN, H_PickUp.PICKUP_AMMO_RIFLE };
            // The security case's amount is a random multiple of 1000, so its cash varies from one
            // spawn to the next while every other entry keeps a fixed amount.
            int moneyPickupCount = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 1, 10) * 1000;
            // Each value lines up with the type and model at the same position; for example, index
            // 11 pairs the money case with moneyPickupCount.
            List<int> Pickup_Weight = new List<int> { 16, 60, 100, 200, 24, 10, 5, 4, 5, 10, 200, moneyPickupCount, 1, 1, 1, 18, 30, 60, 60, 200, 100, 100, 100, 20, 6, 1500, 100 };
            int rand = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 0, TypePickups.Count - 1);
            // The pickup is placed half a unit below the given point, and its native handle is
            // wrapped in a Pickup so DeleteProps can later test IsCollected and delete it.
            Pick_up = new Pickup(Function.Call<int>(Hash.CREATE_PICKUP_ROTATE, (int)TypePickups[rand], loc.X, loc.Y, loc.Z - 0.5f, 0, 0, 0.5f, 0x200, Pickup_Weight[rand], 2, true, Function.Call<int>(Hash.GET_HASH_KEY, CustomPickups[rand])));
        }
    }
}
