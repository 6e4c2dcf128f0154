/*
 * Holds per-game player state. It starts with zero points and kills, a 90-second countdown, gun 2
 * and a 500 ms CanShoot span.
 */
using System;

namespace Peldalor.GameObjects
{
    public class Player
    {
        public Int32 Points;
        public String displayPoints;
        public TimeSpan Countdown;
        public byte Gun;
        public int Killed;
        public TimeSpan CanShoot;

        public Player()
        {
            this.Points = 0;
            this.Countdown = new TimeSpan(0,0,90);
            this.Gun = 2;
            this.Killed = 0;
            this.CanShoot = new TimeSpan(0,0,0,0,500);
        }
    }
}
