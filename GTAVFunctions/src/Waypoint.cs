/*
 * Holds a position and a found flag, both set by the constructor and read-only to outside code.
 */
using GTA;
using GTA.Math;
using GTA.Native;

namespace GTAV_Functions
{
    public class Waypoint
    {
        protected Vector3 _Position;
        private bool _Found;

        public Vector3 Position
        {
            get
            {
                return _Position;
            }
            // Assignments to Position are accepted but ignored.
            set { }
        }

        public bool Found
        {
            get
            {
                return _Found;
            }
        }
        
        public Waypoint(Vector3 p, bool f)
        {
            _Position = p;
            _Found = f;
        }
    }
}
