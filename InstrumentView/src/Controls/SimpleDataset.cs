/*
 * Holds one data point as public X and Y coordinates with an integer ID and an optional Type
 * label, filled by one of three constructors.
 */
using System;

namespace InstrumentView.Controls
{
    public class SimpleDataset
    {
        /// <summary>
        /// Stays null unless the four-argument constructor is used.
        /// </summary>
        public string Type;
        public double X;
        public double Y;
        public int ID;
        public SimpleDataset(double x, double y)
        {
            this.X = x;
            this.Y = y;
            this.ID = 0;
        }
        public SimpleDataset(int id, double x, double y)
        {
            this.ID = id;
            this.X = x;
            this.Y = y;
        }
        public SimpleDataset(string type, int id, double x, double y)
        {
            this.Type = type;
            this.ID = id;
            this.X = x;
            this.Y = y;
        }
    }
}
