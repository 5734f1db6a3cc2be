/*
 * Converts raw strings into typed values, returning null for null or unparseable input instead of
 * throwing. It also derives lighter or darker shades of a color.
 */
using System;
using System.Globalization;
using System.Windows.Media;
using TheEdge.Views;

namespace App.Logging {
  internal sealed class ValueParser
  {
    internal static bool TryParseBool(string value)
    {
      // True only on an exact, case-sensitive match with the decoded string; null or any other
      // text gives false.
      return value == ViewBreadth.DecodeString(669753183, 11L, 6);
    }

    internal static int? ParseNullableInt(string value)
    {
      if (value == null)
        return null;
      int result;
      if (int.TryParse(value, out result))
        return result;
      return null;
    }

    internal static float? ParseNullableFloat(string value)
    {
      if (value == null)
        return null;
      float result;
      // Invariant culture with NumberStyles.Any, so a value such as 1.5 parses the same under any
      // machine locale.
      if (float.TryParse(value, NumberStyles.Any, CultureInfo.InvariantCulture, out result))
        return result;
      return null;
    }

    internal static DateTime? ParseNullableDate(string value)
    {
      if (value == null)
        return null;
      DateTime result;
      if (DateTime.TryParse(value, out result))
        return result;
      return null;
    }

    internal static Color BlendColor(Color color, double factor)
    {
      double red = color.R;
      double green = color.G;
      double blue = color.B;
      // A negative factor darkens by scaling toward black, so -0.25 multiplies each channel by
      // 0.75. Otherwise each channel moves that fraction toward 255: R=100 at 0.5 gives 177.5, and
      // the byte cast truncates it to 177. Alpha is kept.
      if (factor < 0.0)
      {
        factor = 1.0 + factor;
        red *= factor;
        green *= factor;
        blue *= factor;
      }
      else
      {
        red = (255.0 - red) * factor + red;
        green = (255.0 - green) * factor + green;
        blue = (255.0 - blue) * factor + blue;
      }
      return Color.FromArgb(color.A, (byte) red, (byte) green, (byte) blue);
    }
  }
}
