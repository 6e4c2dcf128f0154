/*
 * Holds the state of one Peldalor: its layer, position, facing, up/down state and blend value. The
 * parameterless constructor spawns one at random on one of three layers, with a fixed Y for each
 * layer. The other constructor places one at a given position and layer with a blend value of 1.
 */
using System;
using Microsoft.Xna.Framework;

namespace Peldalor.GameObjects
{
    public class Peldalor
    {
        public byte Layer;
        public Boolean Active;
        public char Direction;
        public Vector2 Position;
        public char UpDown;
        public float Factor;
        public float BlendValue;

        public Peldalor()
        {
            var randomNumbers = new Random();
            this.Active = true;
            // Next(0, 3) yields 0, 1 or 2, so exactly one of the Y assignments below applies.
            this.Layer = (byte)randomNumbers.Next(0, 3);
            this.Position = new Vector2(randomNumbers.Next(1, 800), 0);
            if (this.Layer == 0)
                this.Position.Y = 450;
            if (this.Layer == 1)
                this.Position.Y = 522;
            if (this.Layer == 2)
                this.Position.Y = 604;
            this.Direction = 'r';
            // For example, X = 600 faces 'l' and X = 300 stays 'r', so each one faces toward the
            // middle.
            if(this.Position.X > 400){
                this.Direction = 'l';
            }
            this.UpDown = 'u';
            // Factor is a whole number from 10 to 16.
            this.Factor = randomNumbers.Next(10, 17);
        }

        public Peldalor(Vector2 position,byte layer)
        {
            this.Active = true;
            this.Position = position;
            this.Layer = layer;
            this.BlendValue = 1.0f;
        }
    }
}
