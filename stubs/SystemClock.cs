// Stand-in for the system clock, compiled into the game (not into stubs/): the scripts' DateTime.Now
// reads the host's clock (Player.Now), so a restart can let time pass and the tests stay repeatable.
namespace System
{
    internal struct DateTime
    {
        public int Hour, Minute, Second, Day;
        public static DateTime Now
        {
            get
            {
                var n = UnityEngine.Player.Now;
                return new DateTime { Hour = n.Hour, Minute = n.Minute, Second = n.Second, Day = n.Day };
            }
        }
    }
}
