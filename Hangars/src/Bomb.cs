/*
 * Spawns a bomb prop that is pushed downward and records the explosion type it maps to. The
 * constructor chooses the ExplosionType from the BombType, stamps the game time, creates the prop
 * with the enum value as its model, and starts a sound whose ID it keeps in a public field.
 */
using GTA;
using GTA.Math;
using GTA.Native;
using System;
using System.Windows;

namespace Hangars
{
    public class Bomb
    {
        private BombType Type;

        public int BombTime = 0;
        public ExplosionType Explosion_Type;
        public Vector3 Location;
        public Prop _Bomb = null;

        /// <summary>
        /// Stays -1 until the constructor starts the sound.
        /// </summary>
        public int sndID = -1;


        // Create bomb
        public Bomb(BombType type, Vector3 location, Vector3 rotation)
        {
            Type = type;
            Location = location;

            // A BombType outside these four cases leaves Explosion_Type at its default value.
            switch (type)
            {
                case BombType.ExplosiveBomb:
                    Explosion_Type = ExplosionType.HiOctane;
                    break;
                case BombType.GasBomb:
                    Explosion_Type = ExplosionType.BZGas;
                    break;
                case BombType.IncendiaryBomb:
                    Explosion_Type = ExplosionType.Molotov1;
                    break;
                case BombType.ClusterBomb:
                    Explosion_Type = ExplosionType.Grenade;
                    break;
            }

            // Holds the game time in milliseconds at the moment the bomb was created.
            BombTime = Game.GameTime;
            // The BombType value is cast to int and used as the prop model, so each enum value
            // must be a model hash.
            _Bomb = World.CreateProp((int)type, location, true, false);
            _Bomb.Rotation = rotation;
            // A relative force of -2.5 on the Z axis pushes the prop downward.
            _Bomb.ApplyForceRelative(new Vector3(0f, 0f, -2.5f));

            // play sound
            sndID = Sound.PlaySound("DRUG_TRAFFIC_AIR_BOMB_CAM_MASTER", "SCRIPT\\DRUG_TRAFFIC_AIR", "", 0);
        }
    }


}
