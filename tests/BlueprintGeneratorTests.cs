/*
 * Runs the Blueprint Generator through the stub host, starting from the plain building's inputs
 * with a few changed in each test. It checks the three outputs by position: points in output 0,
 * curves in output 1 and text dots in output 2. Solve fills every registered input from a copy of
 * PlainBuilding, so each input name the component registers must be a key there, or the lookup
 * throws. Expected counts build on the plain floor's 14 curves and 28 points. Added features are
 * looked for after those indices or at the index where the test expects them to be inserted. Point
 * checks allow a distance of 1e-9.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Grasshopper.Kernel;
using MyGrasshopperAssembly1;
using Rhino.Geometry;
using Xunit;

namespace MyGrasshopperAssembly1.Tests
{
    /// <summary>
    /// Drives the Blueprint Generator as its host does. The plain building: one 20 x 12 floor, a corridor
    /// 4 wide (x 8 to 12), two rooms a side, every optional feature off: 14 curves and 28 points a floor.
    /// </summary>
    public class BlueprintGeneratorTests
    {
        /// <summary>
        /// Keys must match the component's input names exactly. Counts, sides and types are boxed
        /// as int, lengths and angles as double, and flags as bool, and the stub host converts each
        /// to the type GetData asks for.
        /// </summary>
        private static readonly Dictionary<string, object> PlainBuilding = new Dictionary<string, object>
        {
            ["width"] = 20.0, ["height"] = 12.0, ["corridorWidth"] = 4.0, ["roomCount"] = 2,
            ["doorRadius"] = 1.0, ["doorAngleDegrees"] = 90.0, ["levels"] = 1, ["gapBetweenFloors"] = 5.0,
            ["windowLength"] = 2.0, ["includeStaircase"] = false, ["staircaseSide"] = 0, ["staircaseSteps"] = 4,
            ["staircaseStepDepth"] = 0.5, ["staircaseWidth"] = 1.5, ["includeFloorLabels"] = false,
            ["includeElevator"] = false, ["elevatorWidth"] = 2.0, ["includeColumns"] = false,
            ["columnSpacing"] = 4.0, ["columnDiameter"] = 0.5, ["includeRoomNumbers"] = false,
            ["includeAtrium"] = false, ["atriumType"] = 0, ["atriumWidth"] = 2.0, ["atriumHeight"] = 4.0,
            ["includeRoof"] = false, ["roofOverhang"] = 1.0, ["includeDimensions"] = false,
            ["includeParkingLot"] = false, ["parkingLotWidth"] = 20.0, ["parkingLotDepth"] = 8.0,
            ["parkingLotOffset"] = 5.0, ["includeTrees"] = false, ["treeSpacing"] = 4.0,
            ["includeSolarAnalysis"] = false, ["sunAngleDegrees"] = 30.0, ["solarLineLength"] = 10.0,
            ["includeSectionCut"] = false, ["sectionCutOffset"] = 1.0, ["includeLegend"] = false,
        };

        /// <summary>
        /// Per floor, as the first test shows: the footprint, then the corridor, then four room
        /// rectangles, each followed by its door arc (indices 2 to 9), then four windows (indices
        /// 10 to 13).
        /// </summary>
        private const int PlainCurves = 14;
        private const int PlainPoints = 28;

        /// <summary>Solves the plain building with the given inputs changed; a null value leaves that input empty.</summary>
        private static MyGrasshopperAssemblyComponent1 Solve(params (string Name, object Value)[] overrides)
        {
            // A fresh component for each call, so no data or message from another test carries
            // over.
            MyGrasshopperAssemblyComponent1 component = new MyGrasshopperAssemblyComponent1();
            // Copying means the overrides never change the shared PlainBuilding.
            Dictionary<string, object> values = new Dictionary<string, object>(PlainBuilding);
            foreach ((string name, object value) in overrides)
                values[name] = value;
            // A null value skips Add, so GetData finds that input empty.
            foreach (GH_Param input in component.Params.Input)
                if (values[input.Name] != null)
                    input.Data.Add(values[input.Name]);
            // ComputeData clears the outputs and messages before solving.
            component.ComputeData();
            return component;
        }

        /// <summary>
        /// Cast throws if an output holds another type, so these helpers also check each output's
        /// element type.
        /// </summary>
        private static List<Point3d> Points(GH_Component c) => c.Params.Output[0].Data.Cast<Point3d>().ToList();
        private static List<Curve> Curves(GH_Component c) => c.Params.Output[1].Data.Cast<Curve>().ToList();
        private static List<TextDot> Texts(GH_Component c) => c.Params.Output[2].Data.Cast<TextDot>().ToList();

        private static void AssertNear(Point3d expected, Point3d actual) =>
            Assert.True(expected.DistanceTo(actual) < 1e-9, $"expected {expected}, got {actual}");

        /// <summary>The curve is a polyline through the points given as x, y pairs on the plane z = 0.</summary>
        private static void AssertPolyline(Curve curve, params double[] xy)
        {
            // TryGetPolyline fails for arcs and circles, so this also checks that the curve is
            // made of straight segments. A closed outline repeats its first point, so a rectangle
            // has five.
            Assert.True(curve.TryGetPolyline(out Polyline polyline));
            Assert.Equal(xy.Length / 2, polyline.Count);
            for (int i = 0; i < polyline.Count; i++)
                AssertNear(new Point3d(xy[2 * i], xy[2 * i + 1], 0.0), polyline[i]);
        }

        /// <summary>
        /// The corners must come in this order and start at (x0, y0), so the start corner and
        /// winding are part of the check. The parking lot passes y1 below y0, which reverses the
        /// winding.
        /// </summary>
        private static void AssertRectangle(Curve curve, double x0, double y0, double x1, double y1) =>
            AssertPolyline(curve, x0, y0, x1, y0, x1, y1, x0, y1, x0, y0);

        private static void AssertCircle(Curve curve, double x, double y, double radius)
        {
            Assert.True(curve.TryGetCircle(out Circle circle));
            AssertNear(new Point3d(x, y, 0.0), circle.Center);
            Assert.Equal(radius, circle.Radius, 9);
        }

        private static void AssertTexts(GH_Component c, params (string Text, double X, double Y)[] expected)
        {
            List<TextDot> texts = Texts(c);
            // Texts are compared in output order, so the labels and their order must both match
            // before any position is checked.
            Assert.Equal(expected.Select(e => e.Text), texts.Select(t => t.Text));
            for (int i = 0; i < expected.Length; i++)
                AssertNear(new Point3d(expected[i].X, expected[i].Y, 0.0), texts[i].Point);
        }

        [Fact]
        public void FloorPlans_DrawFootprintCorridorRoomsDoorsAndWindows_EachLevelShiftedByWidthAndGap()
        {
            MyGrasshopperAssemblyComponent1 c = Solve(("levels", 2));
            List<Curve> curves = Curves(c);

            Assert.Equal(2 * PlainCurves, curves.Count);
            Assert.Equal(2 * PlainPoints, Points(c).Count);
            Assert.Empty(Texts(c));
            AssertRectangle(curves[0], 0, 0, 20, 12);
            AssertRectangle(curves[1], 8, 0, 12, 12);
            // Rooms are 12 / 2 = 6 deep. The left column spans x 0 to 8 and the right column spans
            // 12 to 20, up to the corridor walls.
            AssertRectangle(curves[2], 0, 0, 8, 6);
            AssertRectangle(curves[4], 12, 0, 20, 6);
            AssertRectangle(curves[6], 0, 6, 8, 12);
            AssertRectangle(curves[8], 12, 6, 20, 12);

            // Each door swings a quarter circle into its room from the corridor wall.
            Assert.True(curves[3].TryGetArc(out Arc left));
            // The left door hinges on the corridor wall at x = 8, halfway up its 6-deep room (y =
            // 3). Its arc runs from (7, 3), one radius into the room, to (8, 4), one radius up the
            // wall.
            AssertNear(new Point3d(8, 3, 0), left.Center);
            Assert.Equal(1.0, left.Radius, 9);
            Assert.Equal(90.0, left.AngleDegrees, 9);
            AssertNear(new Point3d(7, 3, 0), curves[3].PointAtStart);
            AssertNear(new Point3d(8, 4, 0), curves[3].PointAtEnd);
            // The right-side door mirrors this, hinging at (12, 3).
            AssertNear(new Point3d(13, 3, 0), curves[5].PointAtStart);
            AssertNear(new Point3d(12, 4, 0), curves[5].PointAtEnd);
            // The upper-left room has its middle at y = 9, so its door starts at (7, 9).
            AssertNear(new Point3d(7, 9, 0), curves[7].PointAtStart);

            // Windows are 2 long and centred: those on the bottom and top walls span x = 10 ± 1,
            // and those on the side walls span y = 6 ± 1.
            AssertPolyline(curves[10], 9, 0, 11, 0);
            AssertPolyline(curves[11], 9, 12, 11, 12);
            AssertPolyline(curves[12], 0, 5, 0, 7);
            AssertPolyline(curves[13], 20, 5, 20, 7);

            // The second floor is shifted by width 20 plus gap 5, so its footprint runs from x 25
            // to 45 and its corridor from 33 to 37.
            AssertRectangle(curves[PlainCurves], 25, 0, 45, 12);
            AssertRectangle(curves[PlainCurves + 1], 33, 0, 37, 12);
            AssertPolyline(curves[PlainCurves + 13], 45, 5, 45, 7);
            // The first point of the second floor is its footprint corner, shifted to (25, 0).
            AssertNear(new Point3d(25, 0, 0), Points(c)[PlainPoints]);
        }

        [Theory]
        [InlineData("width", 0.0, "Width, height and corridorWidth must be greater than zero.")]
        [InlineData("height", -1.0, "Width, height and corridorWidth must be greater than zero.")]
        [InlineData("corridorWidth", 0.0, "Width, height and corridorWidth must be greater than zero.")]
        [InlineData("corridorWidth", 20.0, "Corridor width must be less than overall width.")]
        [InlineData("roomCount", 0, "roomCount and levels must be at least 1.")]
        [InlineData("levels", 0, "roomCount and levels must be at least 1.")]
        public void Checks_InvalidSizeOrCount_GivesErrorAndNoOutput(string input, object value, string error)
        {
            MyGrasshopperAssemblyComponent1 c = Solve((input, value));

            // Each case expects exactly one error message and no data in any output.
            Assert.Equal(new[] { error }, c.RuntimeMessages(GH_RuntimeMessageLevel.Error));
            Assert.All(c.Params.Output, output => Assert.Empty(output.Data));
        }

        [Fact]
        public void Checks_MissingInput_GivesNoOutput()
        {
            // Leaving this input empty makes the stub's GetData add a warning and return false.
            // The component is then expected to stop with no output and no error.
            MyGrasshopperAssemblyComponent1 c = Solve(("includeLegend", null));

            Assert.All(c.Params.Output, output => Assert.Empty(output.Data));
            Assert.Empty(c.RuntimeMessages(GH_RuntimeMessageLevel.Error));
        }

        [Fact]
        public void Checks_ZeroDoorRadius_WarnsOfEachInvalidDoorArcAndDrawsTheRest()
        {
            // Zero radius makes every door arc invalid. Each of the four rooms gets a warning
            // naming its side, row and floor, in the order left then right for each row. The four
            // arcs are dropped from the 14 curves.
            MyGrasshopperAssemblyComponent1 c = Solve(("doorRadius", 0.0));

            Assert.Equal(new[]
            {
                "Left door arc at room 1 on floor 1 is invalid.", "Right door arc at room 1 on floor 1 is invalid.",
                "Left door arc at room 2 on floor 1 is invalid.", "Right door arc at room 2 on floor 1 is invalid.",
            }, c.RuntimeMessages(GH_RuntimeMessageLevel.Warning));
            Assert.Equal(PlainCurves - 4, Curves(c).Count);
        }

        [Fact]
        public void Roof_OutlineStandsOffEachCornerByTheOverhang_OnlyWhenOverhangIsPositive()
        {
            List<Curve> curves = Curves(Solve(("includeRoof", true), ("roofOverhang", 1.0)));

            // Each corner moves away from the centre (10, 6) along its diagonal by the overhang.
            double k = 1.0 + 1.0 / Math.Sqrt(10 * 10 + 6 * 6);
            Assert.Equal(PlainCurves + 1, curves.Count);
            // The roof is expected at index 1, before the corridor, so every later plain curve
            // moves up by one.
            AssertRectangle(curves[1], 10 - 10 * k, 6 - 6 * k, 10 + 10 * k, 6 + 6 * k);
            // An overhang of zero draws no roof at all.
            Assert.Equal(PlainCurves, Curves(Solve(("includeRoof", true), ("roofOverhang", 0.0))).Count);
        }

        [Fact]
        public void Atrium_RectangularOrElliptical_CentredOnTheFloor()
        {
            MyGrasshopperAssemblyComponent1 rectangular = Solve(("includeAtrium", true), ("atriumType", 0));
            // A 2 x 4 atrium centred on (10, 6) spans x 9 to 11 and y 4 to 8, at curve index 1.
            // The rectangle adds its four corners as points, starting at point index 4.
            AssertRectangle(Curves(rectangular)[1], 9, 4, 11, 8);
            Assert.Equal(PlainPoints + 4, Points(rectangular).Count);
            AssertNear(new Point3d(9, 4, 0), Points(rectangular)[4]);

            MyGrasshopperAssemblyComponent1 elliptical = Solve(("includeAtrium", true), ("atriumType", 1));
            Curve ellipse = Curves(elliptical)[1];
            // The ellipse is expected as a closed degree-2 curve with the same bounding box as the
            // rectangle. It adds only its centre as a point.
            Assert.Equal(2, ellipse.Degree);
            Assert.True(ellipse.IsClosed);
            BoundingBox box = ellipse.GetBoundingBox(true);
            AssertNear(new Point3d(9, 4, 0), box.Min);
            AssertNear(new Point3d(11, 8, 0), box.Max);
            Assert.Equal(PlainPoints + 1, Points(elliptical).Count);
            AssertNear(new Point3d(10, 6, 0), Points(elliptical)[4]);
        }

        [Theory]
        [InlineData(0, 8.0)]
        [InlineData(1, 10.5)]
        public void Staircase_AgainstTheChosenCorridorWall_WithATreadLineBetweenSteps(int side, double x0)
        {
            // A width of 1.5 and 4 steps of 0.5 give a 1.5 x 2 box at the foot of the corridor.
            // Side 0 puts it against the left corridor wall at x = 8. Side 1 puts it against the
            // right wall, at 12 - 1.5 = 10.5.
            List<Curve> curves = Curves(Solve(("includeStaircase", true), ("staircaseSide", side)));

            // The box is followed by three tread lines between the four steps, at y = 0.5, 1.0 and
            // 1.5.
            Assert.Equal(PlainCurves + 4, curves.Count);
            AssertRectangle(curves[PlainCurves], x0, 0, x0 + 1.5, 2);
            AssertPolyline(curves[PlainCurves + 1], x0, 0.5, x0 + 1.5, 0.5);
            AssertPolyline(curves[PlainCurves + 3], x0, 1.5, x0 + 1.5, 1.5);
        }

        [Theory]
        [InlineData(true, 0, 1.5, 10.0)]   // beside a left staircase: against the right corridor wall
        [InlineData(true, 1, 1.5, 8.0)]    // beside a right staircase: against the left corridor wall
        [InlineData(true, 0, 3.0, 9.0)]    // no room beside the staircase: centred
        [InlineData(false, 0, 1.5, 9.0)]   // no staircase: centred
        public void Elevator_ShaftBesideTheStaircaseWhereItFits_ElseCentred(bool staircase, int side, double staircaseWidth, double x0)
        {
            List<Curve> curves = Curves(Solve(("includeElevator", true), ("includeStaircase", staircase),
                ("staircaseSide", side), ("staircaseWidth", staircaseWidth)));

            // The 2 x 2 shaft spans y 5 to 7. In the 4-wide corridor, a 1.5-wide staircase leaves
            // 2.5, enough for the shaft against the other wall (12 - 2 = 10 or 8). A 3-wide
            // staircase leaves only 1, so the shaft is centred at 10 - 1 = 9.
            AssertRectangle(curves.Last(), x0, 5, x0 + 2, 7);
        }

        [Fact]
        public void Columns_GridOfCirclesFromOneDiameterIn_NoneInTheCorridor()
        {
            MyGrasshopperAssemblyComponent1 c = Solve(("includeColumns", true));

            // x = 0.5, 4.5, (8.5 in the corridor), 12.5, 16.5 and y = 0.5, 4.5, 8.5
            double[] xs = { 0.5, 4.5, 12.5, 16.5 };
            double[] ys = { 0.5, 4.5, 8.5 };
            // Columns follow the plain curves and points, ordered by x and then y, so column i
            // sits at xs[i / 3], ys[i % 3]. The next positions, x = 20.5 and y = 12.5, lie past
            // the footprint, which leaves 4 x 3 = 12 columns.
            List<Curve> columns = Curves(c).Skip(PlainCurves).ToList();
            List<Point3d> centres = Points(c).Skip(PlainPoints).ToList();
            Assert.Equal(12, columns.Count);
            Assert.Equal(12, centres.Count);
            for (int i = 0; i < 12; i++)
            {
                // Diameter 0.5 gives radius 0.25.
                AssertCircle(columns[i], xs[i / 3], ys[i % 3], 0.25);
                AssertNear(new Point3d(xs[i / 3], ys[i % 3], 0), centres[i]);
            }
        }

        [Fact]
        public void FloorLabels_NumberEachFloorAtItsCentre()
        {
            // Each label sits at its floor's centre. For the second floor that is x = 25 + 10 =
            // 35.
            AssertTexts(Solve(("includeFloorLabels", true), ("levels", 2)), ("Floor 1", 10, 6), ("Floor 2", 35, 6));
        }

        [Fact]
        public void RoomNumbers_LabelEachRoomAtItsCentre_ByFloorSideAndRow()
        {
            // Labels read F<floor>-<side><row> and go row by row, left before right. Each sits at
            // its room's centre: the lower-left room, x 0 to 8 and y 0 to 6, gives (4, 3).
            AssertTexts(Solve(("includeRoomNumbers", true)),
                ("F1-L1", 4, 3), ("F1-R1", 16, 3), ("F1-L2", 4, 9), ("F1-R2", 16, 9));
        }

        [Fact]
        public void Dimensions_WidthBelowAndHeightLeftOfTheFootprint_WithTicksAndValues()
        {
            MyGrasshopperAssemblyComponent1 c = Solve(("includeDimensions", true));
            List<Curve> curves = Curves(c);

            // Six curves: the width line and its two ticks, then the height line and its two
            // ticks.
            Assert.Equal(PlainCurves + 6, curves.Count);
            // Lines stand 3 off the footprint, ticks reach 1 further out, and the values sit 4.5
            // out with one decimal.
            AssertPolyline(curves[PlainCurves], 0, -3, 20, -3);
            AssertPolyline(curves[PlainCurves + 1], 0, -4, 0, -3);
            AssertPolyline(curves[PlainCurves + 2], 20, -4, 20, -3);
            AssertPolyline(curves[PlainCurves + 3], -3, 0, -3, 12);
            AssertPolyline(curves[PlainCurves + 5], -4, 12, -3, 12);
            AssertTexts(c, ("20.0", 10, -4.5), ("12.0", -4.5, 6));
        }

        [Fact]
        public void ParkingLot_BelowTheBuilding_WithAGridOfTrees()
        {
            List<Curve> curves = Curves(Solve(("includeParkingLot", true), ("includeTrees", true)));

            // Trees of radius spacing / 4 at x = 2 .. 18 and y = -11, -7, half a spacing in from the edges.
            Assert.Equal(PlainCurves + 1 + 10, curves.Count);
            // The 20 x 8 lot is set 5 below the building, spanning y -5 to -13.
            AssertRectangle(curves[PlainCurves], 0, -5, 20, -13);
            // With spacing 4, the trees run x = 2, 6, 10, 14, 18 in two rows, ten in all, listed
            // by x and then y, so the last is (18, -7).
            AssertCircle(curves[PlainCurves + 1], 2, -11, 1);
            AssertCircle(curves[PlainCurves + 2], 2, -7, 1);
            AssertCircle(curves.Last(), 18, -7, 1);
            // Without trees, the lot alone is added.
            Assert.Equal(PlainCurves + 1, Curves(Solve(("includeParkingLot", true))).Count);
        }

        [Fact]
        public void SolarRays_FromTheMiddleOfEachWall_AlongTheSunAngle()
        {
            List<Curve> rays = Curves(Solve(("includeSolarAnalysis", true))).Skip(PlainCurves).ToList();

            // A sun angle of 30 degrees is pi / 6, and each ray is 10 long, so every ray ends
            // about (8.66, 5) from its start.
            Vector3d ray = new Vector3d(Math.Cos(Math.PI / 6), Math.Sin(Math.PI / 6), 0) * 10.0;
            // The starts are the wall midpoints in the order bottom, top, left, right.
            Point3d[] starts = { new Point3d(10, 0, 0), new Point3d(10, 12, 0), new Point3d(0, 6, 0), new Point3d(20, 6, 0) };
            Assert.Equal(4, rays.Count);
            for (int i = 0; i < 4; i++)
            {
                AssertNear(starts[i], rays[i].PointAtStart);
                AssertNear(starts[i] + ray, rays[i].PointAtEnd);
            }
        }

        [Fact]
        public void SectionCut_VerticalLineOffsetFromTheMiddle()
        {
            List<Curve> curves = Curves(Solve(("includeSectionCut", true)));

            Assert.Equal(PlainCurves + 1, curves.Count);
            // The cut sits at the middle x = 10 plus offset 1 and spans the full height.
            AssertPolyline(curves.Last(), 11, 0, 11, 12);
        }

        [Fact]
        public void Legend_SixteenLinesRightOfTheLastFloor_ThreeApart()
        {
            List<TextDot> legend = Texts(Solve(("includeLegend", true), ("levels", 2)));

            Assert.Equal(16, legend.Count);
            Assert.Equal("Legend:", legend[0].Text);
            // With two floors the legend starts at (60, 12). Its 16 lines are three apart, so the
            // last sits at 12 - 15 * 3 = -33.
            AssertNear(new Point3d(60, 12, 0), legend[0].Point);
            Assert.Equal("Sec: Section Cut", legend[15].Text);
            AssertNear(new Point3d(60, -33, 0), legend[15].Point);
        }
    }
}
