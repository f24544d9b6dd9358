/*
 * Converts a length between millimeters, centimeters, meters, inches, feet and yards. Convert
 * picks a private helper by the source unit, and that helper applies a fixed factor chosen by the
 * target unit. The decimal overload casts to double and takes the same path. Any unit outside
 * these six throws InvalidOperationException.
 */
using Optimist.Class;
using Optimist.Class.Printing;
using System;

namespace Optimist.Util
{
    public class UnitConverter
    {
        public static double Convert(double qty, Units fromUnit, Units toUnits)
        {
            // Equal units return the input untouched, before either switch can reject them.
            if ( fromUnit == toUnits )
            {
                return qty;
            }
            switch (fromUnit)
            {
            case Units.Millimeter: return fromMM(qty, toUnits);
            case Units.Centimeter: return fromCM(qty, toUnits);
            case Units.Meter: return fromM(qty, toUnits);
            case Units.Inch: return fromInch(qty, toUnits);
            case Units.Foot: return fromFoot(qty, toUnits);
            case Units.Yard: return fromYard(qty, toUnits);
            default:
                throw new InvalidOperationException();
            }
        }

        /// <summary>
        /// Multiplies by exact factors, since 1 yd = 0.9144 m = 36 in; e.g. 2 yd to centimeters is
        /// 2 * 91.44 = 182.88.
        /// </summary>
        private static double fromYard(double qty, Units toUnits)
        {
            switch (toUnits)
            {
            case Units.Millimeter: return qty * 914.4;
            case Units.Centimeter: return qty * 91.44;
            case Units.Meter: return qty * 0.9144;
            case Units.Inch: return qty * 36;
            case Units.Foot: return qty * 3;
            case Units.Yard: return qty * 1;
            default:
                throw new InvalidOperationException();
            }
        }

        private static double fromFoot(double qty, Units toUnits)
        {
            switch (toUnits)
            {
            case Units.Millimeter: return qty * 304.8;
            case Units.Centimeter: return qty * 30.48;
            case Units.Meter: return qty * 0.3048;
            case Units.Inch: return qty * 12;
            case Units.Foot: return qty * 1;
            // Dividing by 3 avoids a rounded one-third factor, so 6 ft gives exactly 2 yd.
            case Units.Yard: return qty / 3;
            default:
                throw new InvalidOperationException();
            }
        }

        private static double fromInch(double qty, Units toUnits)
        {
            switch (toUnits)
            {
            case Units.Millimeter: return qty * 25.4;
            case Units.Centimeter: return qty * 2.54;
            case Units.Meter: return qty * 0.0254;
            case Units.Inch: return qty;
            case Units.Foot: return qty / 12;
            // Goes from inches to feet to yards: 72 / 12 / 3 = 2 yd.
            case Units.Yard: return qty / 12 / 3;
            default:
                throw new InvalidOperationException();
            }
        }

        /// <summary>
        /// Metric targets scale by powers of ten, and imperial targets go through the inch at
        /// 0.0254 m; e.g. 1 m / 0.0254 is about 39.37 in, and dividing by 12 gives about 3.281 ft.
        /// </summary>
        private static double fromM(double qty, Units toUnits)
        {
            switch (toUnits)
            {
            case Units.Millimeter: return qty * 1000;
            case Units.Centimeter: return qty * 100;
            case Units.Meter: return qty;
            case Units.Inch: return qty / 0.0254;
            case Units.Foot: return qty / 0.0254 / 12;
            case Units.Yard: return qty / 0.0254 / 12 / 3;
            default:
                throw new InvalidOperationException();
            }
        }

        /// <summary>
        /// Takes the same route through the inch at 2.54 cm, so 30.48 cm / 2.54 / 12 = 1 ft.
        /// </summary>
        private static double fromCM(double qty, Units toUnits)
        {
            switch (toUnits)
            {
            case Units.Millimeter: return qty * 10;
            case Units.Centimeter: return qty;
            case Units.Meter: return qty / 100;
            case Units.Inch: return qty / 2.54;
            case Units.Foot: return qty / 2.54 / 12;
            case Units.Yard: return qty / 2.54 / 12 / 3;
            default:
                throw new InvalidOperationException();
            }
        }

        /// <summary>
        /// Uses 25.4 mm per inch, so 914.4 mm / 25.4 / 12 / 3 = 1 yd.
        /// </summary>
        private static double fromMM(double qty, Units toUnits)
        {
            switch ( toUnits )
            {
                case Units.Millimeter: return qty;
                case Units.Centimeter: return qty / 10;
                case Units.Meter: return qty / 1000;
                case Units.Inch: return qty / 25.4;
                case Units.Foot: return qty / 25.4 / 12;
                case Units.Yard: return qty / 25.4 / 12 / 3;
                default:
                    throw new InvalidOperationException();
            }
        }

        /// <summary>
        /// The cast drops decimal digits beyond double precision, and the result is a double.
        /// </summary>
        public static double Convert(decimal qty, Units fromUnit, Units toUnits)
        {
            return Convert((double) qty, fromUnit, toUnits);
        }
    }
}
