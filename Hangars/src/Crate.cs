/*
 * Holds a crate model name together with the height at which that model sits on the hangar floor.
 */
namespace Hangars
{
    public class Crate
    {
        public string Crate_Type;
        public float Zpos = 0;

        public Crate(string CrateType)
        {
            Crate_Type = CrateType;
        }
        public Crate(string CrateType, float zpos)
        {
            Crate_Type = CrateType;
            Zpos = zpos;
        }
    }
}
