/*
 * Lazily builds GDI+ fonts, brushes and pens and returns the same object for every later request
 * with equal arguments, each kind kept in its own dictionary. One shared instance holds all six
 * dictionaries, and ClearCache drops that instance so the next Instance access starts empty.
 * Returned objects are shared, so changing or disposing one affects every caller using the same
 * key.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace ExPrD
{
	public class AppCache
	{
		private static AppCache _instance = null;
		public static AppCache Instance
		{
			get
			{
				if (_instance == null) { _instance = new AppCache(); }
				return _instance;
			}
		}
		public static void ClearCache()
		{
			// Objects already handed out stay with their holders; only the cache lookup is reset.
			_instance = null;
			GC.Collect();
		}

		Dictionary<Tuple<FontFamily, FontStyle, float>, Font> dicFonts = new Dictionary<Tuple<FontFamily, FontStyle, float>, Font>();
		Dictionary<Tuple<string, float>, Font> dicSimpleFonts = new Dictionary<Tuple<string, float>, Font>();
		Dictionary<Color, SolidBrush> dicBrushes = new Dictionary<Color, SolidBrush>();
		/// <summary>
		/// Brush keys compare by reference, so only the same brush instance reuses a pen.
		/// </summary>
		Dictionary<Tuple<Brush, float>, Pen> dicPens = new Dictionary<Tuple<Brush, float>, Pen>();
		Dictionary<Tuple<Color, float>, Pen> dicPensColor = new Dictionary<Tuple<Color, float>, Pen>();
		Dictionary<Color, Pen> dicPensSimple = new Dictionary<Color, Pen>();

		internal Font GetFontForDPI(Font textFont, float DpiY, float fontSize = 0)
		{
			float newFontSize = 0;

			// A fontSize of 0 means the size is taken from textFont.
			if (fontSize == 0)
			{
				// Converts points to pixels: 12 pt at 96 DPI gives 12 * 96 / 72 = 16 px.
				newFontSize = (textFont.Size * DpiY / 72.0f);
			}
			else
			{
				newFontSize = (fontSize * DpiY / 72.0f);
			}

			// The key holds the pixel size, so one font at two DPI values gives two entries.
			Tuple<FontFamily, FontStyle, float> keyTuple = new Tuple<FontFamily, FontStyle,float>(textFont.FontFamily, textFont.Style, newFontSize);

			if (!dicFonts.ContainsKey(keyTuple))
			{
				var newFont = new Font(textFont.FontFamily, newFontSize, textFont.Style, GraphicsUnit.Pixel);

				dicFonts.Add(keyTuple, newFont);
			}

			return dicFonts[keyTuple];
		}

		internal Font GetFont(string name, float emSize)
		{
			Tuple<string, float> keyTuple = new Tuple<string, float>(name, emSize);

			if (!dicSimpleFonts.ContainsKey(keyTuple))
			{
				// These fonts keep the default point unit, unlike the pixel fonts above.
				dicSimpleFonts.Add(keyTuple, new Font(name, emSize));
			}

			return dicSimpleFonts[keyTuple];
		}

		internal Pen GetPen(Brush brush, float width)
		{
			Tuple<Brush, float> keyTuple = new Tuple<Brush, float>(brush, width);

			if (!dicPens.ContainsKey(keyTuple))
			{
				dicPens.Add(keyTuple, new Pen(brush, width));
			}

			return dicPens[keyTuple];
		}

		internal Pen GetPen(Color color, float width)
		{
			Tuple<Color, float> keyTuple = new Tuple<Color, float>(color, width);

			if (!dicPensColor.ContainsKey(keyTuple))
			{
				dicPensColor.Add(keyTuple, new Pen(color, width));
			}

			return dicPensColor[keyTuple];
		}

		/// <summary>
		/// A pen of width 1 kept apart from the pens of GetPen(Color, float): its holder
		/// (FillRectangleGO) changes the width while painting, which must not reach those pens.
		/// </summary>
		internal Pen GetPen(Color color)
		{
			if (!dicPensSimple.ContainsKey(color))
			{
				dicPensSimple.Add(color, new Pen(color, 1f));
			}

			return dicPensSimple[color];
		}

		internal SolidBrush GetSolidBrush(Color color)
		{
			if (!dicBrushes.ContainsKey(color))
			{
				dicBrushes.Add(color, new SolidBrush(color));
			}

			return dicBrushes[color];
		}
	}
}
