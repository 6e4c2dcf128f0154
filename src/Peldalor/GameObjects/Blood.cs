/*
 * Creates a splash of nine blood pieces that all start at one position. Each piece gets its own
 * random sprite, angle and speed, and the whole group shares one active flag and layer.
 */
using System;
using Microsoft.Xna.Framework;

namespace Peldalor.GameObjects
{
    public class Blood
    {
        public Boolean Active;
        public byte Layer;
        public BloodPieces[] Pieces = new BloodPieces[9];

        public Blood(Vector2 position,byte layer){
            var randomNumbers = new Random();
            this.Active = true;
            this.Layer = layer;
            for (int i = 0; i < Pieces.Length;i++)
            {
                // Random.Next excludes its upper bound, so the sprite id is 0–9, the angle 1–359
                // and the speed 3–9.
                Pieces[i] = new BloodPieces{
                    BloodSpriteId = randomNumbers.Next(0, 10),
                    Active =true,
                    Position = position,
                    Angle = randomNumbers.Next(1,360),
                    Speed = randomNumbers.Next(3,10)
                };
            }
        }
    }

    public class BloodPieces
    {
        public Boolean Active;
        public Vector2 Position;
        public float Speed;
        public float Angle;
        public int BloodSpriteId;
    }
}
