/*
 * Holds preset gauge appearances in two public static dictionaries: layout presets keyed "Single"
 * and "Dual", and colour presets keyed "Blue" and "Orange". Both tables are filled by static field
 * initializers, so every entry is built once, when the class is first touched. Lookups use the
 * default string comparer, which is ordinal and case-sensitive, so a key such as "single" does not
 * match; the indexer then throws KeyNotFoundException, while TryGetValue returns false instead.
 * The fields are neither readonly nor wrapped, so any caller can add, replace or remove presets at
 * run time.
 */
using System;
using System.Collections.Generic;

namespace InstrumentView.Controls {
    /// <summary>
    /// Has no methods; it only carries the two preset tables, and a layout preset and a colour
    /// preset are picked by separate keys.
    /// </summary>
    public static class Profiles {
        /// <summary>
        /// Both layouts share a symmetric sweep from LeftAngle -110 to RightAngle 110, which spans
        /// 220 degrees, along with Scale 1 and zero Size and Offset. They differ in design size
        /// (600x330 against 350x300) and in every number that sizes text and bricks. The shown
        /// value is split into two boxes of equal size, IntPart aligned right and FractPart aligned
        /// left. "Single" turns Info off with zero size, font size 1 and an empty font name, while
        /// "Dual" shows it in bold. The lower and upper limit icons use the same four points with y
        /// negated, so each is the vertical mirror of the other.
        /// </summary>
        public static Dictionary<string, LayoutProfileType> LayoutProfiles = new Dictionary<string, LayoutProfileType>() {
            { "Single", new LayoutProfileType() { 
                DesignSize = new System.Windows.Vector(600, 330),
                Size = new System.Windows.Vector(0, 0),
                Offset = new System.Windows.Point(0, 0),
                Scale = 1,
                LeftAngle = -110,
                RightAngle = 110,
                Orientation = GaugeOrientation.LeftToRight,
                GaugeBricks = new GaugeBrickType(
                    new System.Windows.Vector(5, 24),
					210,
					106
                ),
                GaugeScale = new GaugeScaleType(
                    220,
                    "-####",
                    "###",
					false,
					new FontType(
						17,
						System.Windows.FontWeights.Normal,
						"RSCorpid_Regular_s",
						System.Windows.TextAlignment.Center
					)
				),
				Info = new GaugeTextType(
					new System.Windows.Point(0, 0), //Offset
					new System.Windows.Vector(0, 0), //Size
					false,
					new FontType(
						1,
						System.Windows.FontWeights.Normal,
						""
					)
				),
                IntPart = new GaugeTextType(
                    new System.Windows.Point(-104, 0), //Offset
                    new System.Windows.Vector(190, 110), //Size
                    true,
                    new FontType(
                        70,
                        System.Windows.FontWeights.ExtraBlack, //Weight
                        "RSCorpid_Regular_s", //Font
                        System.Windows.TextAlignment.Right //Text Alignment
                    )
                ),
                FractPart = new GaugeTextType(
                    new System.Windows.Point(86, 0), //Offset
                    new System.Windows.Vector(190, 110), //Size
                    true,
                    new FontType(
                        70,
                        System.Windows.FontWeights.ExtraBlack, //Weight
                        "RSCorpid_Regular_s", //Font
                        System.Windows.TextAlignment.Left //Text Alignment
                    )
                ),
                Unit = new GaugeTextType(
                    new System.Windows.Point(0, -100), //Offset
                    new System.Windows.Vector(80, 60), //Size
                    true,
                    new FontType(
                        38,
                        System.Windows.FontWeights.Normal, //Weight
                        "RSCorpid_Regular_s", //Font
                        System.Windows.TextAlignment.Center //Text Alignment
                    )
                ),
                LowerIcon = new LimitIconType(
                    new System.Windows.Media.PointCollection(new System.Windows.Point[] {
                        new System.Windows.Point(0, 0),
						new System.Windows.Point(3, -1),
						new System.Windows.Point(6, 0),
                        new System.Windows.Point(3, -6)
                    }),
                    new System.Windows.Vector(6, 6),
                    2,
                    false
                ),
                UpperIcon = new LimitIconType(
                    new System.Windows.Media.PointCollection(new System.Windows.Point[] {
                        new System.Windows.Point(0, 0),
						new System.Windows.Point(3, 1),
						new System.Windows.Point(6, 0),
                        new System.Windows.Point(3, 6)
                    }),
                    new System.Windows.Vector(6, 6),
                    2,
                    true
                )
            } },
            { "Dual", new LayoutProfileType() {
                DesignSize = new System.Windows.Vector(350, 300),
                Size = new System.Windows.Vector(0, 0),
                Offset = new System.Windows.Point(0, 0),
                Scale = 1,
                LeftAngle = -110,
                RightAngle = 110,
                Orientation = GaugeOrientation.LeftToRight,
                GaugeBricks = new GaugeBrickType(
                    new System.Windows.Vector(4, 16),
					128,
					72
                ),
                GaugeScale = new GaugeScaleType(
                    138,
                    "-####",
                    "###",
					true,
					new FontType(
						16,
						System.Windows.FontWeights.Normal,
						"RSCorpid_Regular_s",
						System.Windows.TextAlignment.Center
					)
				),
				Info = new GaugeTextType(
					new System.Windows.Point(0, -40), //Offset
					new System.Windows.Vector(190, 30), //Size
					true,
					new FontType(
						16,
						System.Windows.FontWeights.Bold
					)
				),
                IntPart = new GaugeTextType(
                    new System.Windows.Point(-54, 20), //Offset
                    new System.Windows.Vector(90, 70), //Size
                    true,
                    new FontType(
                        46,
                        System.Windows.FontWeights.ExtraBlack, //Weight
                        "RSCorpid_Regular_s", //Font
                        System.Windows.TextAlignment.Right //Text Alignment
                    )
                ),
                FractPart = new GaugeTextType(
                    new System.Windows.Point(36, 20), //Offset
                    new System.Windows.Vector(90, 70), //Size
                    true,
                    new FontType(
                        46,
                        System.Windows.FontWeights.ExtraBlack, //Weight
                        "RSCorpid_Regular_s", //Font
                        System.Windows.TextAlignment.Left //Text Alignment
                    )
                ),
                Unit = new GaugeTextType(
                    new System.Windows.Point(0, -70), //Offset
                    new System.Windows.Vector(80, 30), //Size
                    true,
                    new FontType(
                        20,
                        System.Windows.FontWeights.Normal, //Weight
                        "RSCorpid_Regular_s", //Font
                        System.Windows.TextAlignment.Center //Text Alignment
                    )
                ),
                LowerIcon = new LimitIconType(
                    new System.Windows.Media.PointCollection(new System.Windows.Point[] {
                        new System.Windows.Point(0, 0),
						new System.Windows.Point(3, -1),
						new System.Windows.Point(6, 0),
                        new System.Windows.Point(3, -6)
                    }),
                    new System.Windows.Vector(6, 6),
                    2,
                    false
                ),
                UpperIcon = new LimitIconType(
                    new System.Windows.Media.PointCollection(new System.Windows.Point[] {
                        new System.Windows.Point(0, 0),
						new System.Windows.Point(3, 1),
						new System.Windows.Point(6, 0),
                        new System.Windows.Point(3, 6)
                    }),
                    new System.Windows.Vector(6, 6),
                    2,
                    true
                )
            } }
        };

        /// <summary>
        /// Each colour is parsed once from a "#rrggbb" string by ColorConverter.ConvertFromString,
        /// which returns object, hence the cast to Color. Hex digits are read case-insensitively,
        /// so "#f9DEC0" parses the same as its lower-case form. A malformed string would throw
        /// during class initialization, and every later access to either table would then fail with
        /// TypeInitializationException. The two presets share ValueFont, ScaleFont, EmptyBrick and
        /// LimitIndicator and differ only in InfoFont, FirstBrick and LastBrick. Within each preset
        /// InfoFont equals FirstBrick, so the info text takes the colour of the first brick.
        /// </summary>
        public static Dictionary<string, ColorProfileType> ColorProfiles = new Dictionary<string, ColorProfileType>() {
            { "Blue",
                new ColorProfileType() {
                    InfoFont = (System.Windows.Media.Color)System.Windows.Media.ColorConverter.ConvertFromString("#108ce8"),
                    ValueFont = (System.Windows.Media.Color)System.Windows.Media.ColorConverter.ConvertFromString("#000000"),
                    ScaleFont = (System.Windows.Media.Color)System.Windows.Media.ColorConverter.ConvertFromString("#000000"),
                    FirstBrick = (System.Windows.Media.Color)System.Windows.Media.ColorConverter.ConvertFromString("#108ce8"),
                    LastBrick = (System.Windows.Media.Color)System.Windows.Media.ColorConverter.ConvertFromString("#9cd5ff"),
                    EmptyBrick = (System.Windows.Media.Color)System.Windows.Media.ColorConverter.ConvertFromString("#666666"),
                    LimitIndicator = (System.Windows.Media.Color)System.Windows.Media.ColorConverter.ConvertFromString("#ee1111")
                }
            },
            { "Orange",
                new ColorProfileType() {
                    InfoFont = (System.Windows.Media.Color)System.Windows.Media.ColorConverter.ConvertFromString("#ff8c00"),
                    ValueFont = (System.Windows.Media.Color)System.Windows.Media.ColorConverter.ConvertFromString("#000000"),
                    ScaleFont = (System.Windows.Media.Color)System.Windows.Media.ColorConverter.ConvertFromString("#000000"),
                    FirstBrick = (System.Windows.Media.Color)System.Windows.Media.ColorConverter.ConvertFromString("#ff8c00"),
                    LastBrick = (System.Windows.Media.Color)System.Windows.Media.ColorConverter.ConvertFromString("#f9DEC0"),
                    EmptyBrick = (System.Windows.Media.Color)System.Windows.Media.ColorConverter.ConvertFromString("#666666"),
                    LimitIndicator = (System.Windows.Media.Color)System.Windows.Media.ColorConverter.ConvertFromString("#ee1111")
                }
            }
		};
    }
}
