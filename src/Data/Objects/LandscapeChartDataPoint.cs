/*
 * Holds one chart point: its index position, the IndicatorTASBoxes it refers to, and a numeric
 * value that the constructor initializes to zero.
 */
using System;

namespace TheEdge.Data.Objects
{
    /// <summary>
    /// Represents a point in a chart.
    /// </summary>
    public class LandscapeChartDataPoint
    {
        private IndicatorTASBoxes _boxes;
        private int _index;
        private double _value;

        public int Index { get { return _index; } set { _index = value; } }
        public IndicatorTASBoxes Boxes { get { return _boxes; } set { _boxes = value; } }
        public double Value { get { return _value; } set { _value = value; } }


        public LandscapeChartDataPoint(int index, IndicatorTASBoxes boxes)
        {
            Index = index;
            Boxes = boxes;
            // Value is not a constructor argument, so every new point reads 0.0 until its Value
            // property is assigned.
            Value = 0.0d;
        }
    }

}
