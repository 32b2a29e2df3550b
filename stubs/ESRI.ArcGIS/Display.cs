// Stand-in for ArcObjects (ESRI.ArcGIS.Display): only the members HObO calls. Symbols and
// colours are plain holders of what the code sets, for the host to draw with.
using System;

namespace ESRI.ArcGIS.Display
{
    public enum esriSimpleFillStyle
    {
        esriSFSSolid
    }

    public enum esriSimpleMarkerStyle
    {
        esriSMSCircle
    }

    public interface IColor
    {
    }

    public interface IRgbColor : IColor
    {
        int Red { get; set; }
        int Green { get; set; }
        int Blue { get; set; }
    }

    public interface ISymbol
    {
    }

    public interface ISimpleFillSymbol : ISymbol
    {
        esriSimpleFillStyle Style { get; set; }
        IColor Color { get; set; }
    }

    public interface ISimpleMarkerSymbol : ISymbol
    {
        esriSimpleMarkerStyle Style { get; set; }
        IColor Color { get; set; }
    }

    /// <summary>Each channel must lie in 0..255; other values throw.</summary>
    public class RgbColor : IRgbColor
    {
        private int red;
        private int green;
        private int blue;

        public int Red
        {
            get => red;
            set => red = Channel(value);
        }

        public int Green
        {
            get => green;
            set => green = Channel(value);
        }

        public int Blue
        {
            get => blue;
            set => blue = Channel(value);
        }

        private static int Channel(int value)
        {
            if (value < 0 || value > 255)
            {
                throw new ArgumentOutOfRangeException(nameof(value), value, "A colour channel lies in 0..255.");
            }
            return value;
        }
    }

    public class RgbColorClass : RgbColor
    {
    }

    public class SimpleFillSymbol : ISimpleFillSymbol
    {
        public esriSimpleFillStyle Style { get; set; }
        public IColor Color { get; set; }
    }

    public class SimpleMarkerSymbol : ISimpleMarkerSymbol
    {
        public esriSimpleMarkerStyle Style { get; set; }
        public IColor Color { get; set; }
    }
}
