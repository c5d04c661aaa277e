/*
 * Builds a Grasshopper component that turns 40 single-value inputs into a flat 2D drawing of a
 * multi-floor building at Z = 0, with the floors laid side by side along X. RegisterInputParams
 * and RegisterOutputParams fix the order of the parameters, and SolveInstance reads and writes
 * them by those same positions, so the three methods must stay in step. SolveInstance checks the
 * core sizes first. For each floor it then draws a footprint, a centered corridor, a pair of rooms
 * per band with door arcs, and four windows, plus whichever optional features are switched on. All
 * results go into three shared lists of points, curves and text dots, which reach the outputs only
 * after every floor and the legend are built.
 */
using System;
using System.Collections.Generic;

using Grasshopper.Kernel;
using Rhino.Geometry;

namespace MyGrasshopperAssembly1
{
    /// <summary>
    /// A single component whose behaviour all lives in SolveInstance; it keeps no fields, so each
    /// solve depends only on the current inputs.
    /// </summary>
    public class MyGrasshopperAssemblyComponent1 : GH_Component
    {
        /// <summary>
        /// Passes the display name, nickname and description, then the category and subcategory
        /// that decide which Grasshopper tab and panel show the component.
        /// </summary>
        public MyGrasshopperAssemblyComponent1()
            : base("Blueprint Generator", "BlueprintGen",
                  "Generates blueprint geometry for a multi-floor building with various optional features.",
                  "Architecture", "Drafting")
        { }

        /// <summary>
        /// Registers every input as a single item. The position of each call is its index, and
        /// SolveInstance reads it back with DA.GetData(index). Inserting, removing or reordering a
        /// line here shifts every index after it.
        /// </summary>
        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
        {
            // Widths and X positions run along world X, and the floor height runs along world Y.
            pManager.AddNumberParameter("width", "width", "Overall width of the floor plan.", GH_ParamAccess.item);
            pManager.AddNumberParameter("height", "height", "Overall height of the floor plan.", GH_ParamAccess.item);
            pManager.AddNumberParameter("corridorWidth", "corridorWidth", "Width of the central corridor.", GH_ParamAccess.item);
            // Integer parameters must be read into int variables. roomCount also sets how many
            // equal horizontal bands the floor height is split into.
            pManager.AddIntegerParameter("roomCount", "roomCount", "Number of rooms per side.", GH_ParamAccess.item);
            pManager.AddNumberParameter("doorRadius", "doorRadius", "Radius of the door swing arc.", GH_ParamAccess.item);
            // Given in degrees and converted to radians once in SolveInstance before any arc is
            // built.
            pManager.AddNumberParameter("doorAngleDegrees", "doorAngleDegrees", "Door swing angle in degrees.", GH_ParamAccess.item);
            pManager.AddIntegerParameter("levels", "levels", "Number of floors.", GH_ParamAccess.item);
            // Added to width to get the X step from one floor's origin to the next.
            pManager.AddNumberParameter("gapBetweenFloors", "gapBetweenFloors", "Horizontal gap between floor plans.", GH_ParamAccess.item);
            pManager.AddNumberParameter("windowLength", "windowLength", "Length of window segments.", GH_ParamAccess.item);
            pManager.AddBooleanParameter("includeStaircase", "includeStaircase", "Include staircase in the corridor.", GH_ParamAccess.item);
            // Only 0 and 1 draw a staircase, but this value also decides which corridor wall the
            // elevator moves to.
            pManager.AddIntegerParameter("staircaseSide", "staircaseSide", "0 = left, 1 = right staircase.", GH_ParamAccess.item);
            pManager.AddIntegerParameter("staircaseSteps", "staircaseSteps", "Number of staircase steps.", GH_ParamAccess.item);
            pManager.AddNumberParameter("staircaseStepDepth", "staircaseStepDepth", "Tread depth for each step.", GH_ParamAccess.item);
            pManager.AddNumberParameter("staircaseWidth", "staircaseWidth", "Width of staircase area.", GH_ParamAccess.item);
            pManager.AddBooleanParameter("includeFloorLabels", "includeFloorLabels", "Include floor labels.", GH_ParamAccess.item);
            pManager.AddBooleanParameter("includeElevator", "includeElevator", "Include an elevator shaft.", GH_ParamAccess.item);
            pManager.AddNumberParameter("elevatorWidth", "elevatorWidth", "Elevator shaft width (square).", GH_ParamAccess.item);
            pManager.AddBooleanParameter("includeColumns", "includeColumns", "Include a grid of columns.", GH_ParamAccess.item);
            pManager.AddNumberParameter("columnSpacing", "columnSpacing", "Spacing between columns.", GH_ParamAccess.item);
            pManager.AddNumberParameter("columnDiameter", "columnDiameter", "Diameter of each column.", GH_ParamAccess.item);
            pManager.AddBooleanParameter("includeRoomNumbers", "includeRoomNumbers", "Label each room.", GH_ParamAccess.item);
            pManager.AddBooleanParameter("includeAtrium", "includeAtrium", "Include a central atrium.", GH_ParamAccess.item);
            // Only 0 and 1 draw anything; any other value leaves the atrium out.
            pManager.AddIntegerParameter("atriumType", "atriumType", "0 = rectangular, 1 = elliptical atrium.", GH_ParamAccess.item);
            pManager.AddNumberParameter("atriumWidth", "atriumWidth", "Atrium width (or major axis for ellipse).", GH_ParamAccess.item);
            pManager.AddNumberParameter("atriumHeight", "atriumHeight", "Atrium height (or minor axis for ellipse).", GH_ParamAccess.item);
            pManager.AddBooleanParameter("includeRoof", "includeRoof", "Include a roof outline.", GH_ParamAccess.item);
            pManager.AddNumberParameter("roofOverhang", "roofOverhang", "Overhang distance for the roof.", GH_ParamAccess.item);
            pManager.AddBooleanParameter("includeDimensions", "includeDimensions", "Include dimension annotations.", GH_ParamAccess.item);
            pManager.AddBooleanParameter("includeParkingLot", "includeParkingLot", "Add a parking lot below the building.", GH_ParamAccess.item);
            pManager.AddNumberParameter("parkingLotWidth", "parkingLotWidth", "Width of the parking lot area.", GH_ParamAccess.item);
            pManager.AddNumberParameter("parkingLotDepth", "parkingLotDepth", "Depth of the parking lot.", GH_ParamAccess.item);
            // Measured downward in -Y from the building's bottom edge at Y = 0.
            pManager.AddNumberParameter("parkingLotOffset", "parkingLotOffset", "Vertical gap between building and parking lot.", GH_ParamAccess.item);
            pManager.AddBooleanParameter("includeTrees", "includeTrees", "Plant trees in the parking lot.", GH_ParamAccess.item);
            pManager.AddNumberParameter("treeSpacing", "treeSpacing", "Spacing between trees.", GH_ParamAccess.item);
            pManager.AddBooleanParameter("includeSolarAnalysis", "includeSolarAnalysis", "Add solar analysis (sun‐ray lines).", GH_ParamAccess.item);
            // 0 degrees points the rays along +X and 90 degrees along +Y.
            pManager.AddNumberParameter("sunAngleDegrees", "sunAngleDegrees", "Sun angle (in degrees) for solar lines.", GH_ParamAccess.item);
            pManager.AddNumberParameter("solarLineLength", "solarLineLength", "Length of the solar analysis lines.", GH_ParamAccess.item);
            pManager.AddBooleanParameter("includeSectionCut", "includeSectionCut", "Draw a section cut line through the building.", GH_ParamAccess.item);
            // Shifts the section line away from the floor's center in X; a positive value moves it
            // right.
            pManager.AddNumberParameter("sectionCutOffset", "sectionCutOffset", "Horizontal offset for the section cut.", GH_ParamAccess.item);
            pManager.AddBooleanParameter("includeLegend", "includeLegend", "Add a legend panel with blueprint element labels.", GH_ParamAccess.item);
        }

        /// <summary>
        /// Three list outputs with indices 0 to 2 in this order, matching the SetDataList calls at
        /// the end of SolveInstance.
        /// </summary>
        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
        {
            pManager.AddPointParameter("pts", "pts", "Key points in the blueprint.", GH_ParamAccess.list);
            pManager.AddCurveParameter("crvs", "crvs", "Curves representing blueprint geometry.", GH_ParamAccess.list);
            // Declared as generic geometry so that the TextDot objects can be passed out through
            // it.
            pManager.AddGeometryParameter("txts", "txts", "Text dots for labels, dimensions, and legend.", GH_ParamAccess.list);
        }

        /// <summary>
        /// Reads and checks every input, builds the geometry for all floors in one pass, then
        /// publishes the three lists. Any early return leaves the outputs unset for this solve.
        /// </summary>
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            // Input variables
            double width = 0.0;
            // Each variable's type must match its parameter kind: double for number, int for
            // integer and bool for boolean parameters.
            double height = 0.0;
            double corridorWidth = 0.0;
            int roomCount = 0;
            double doorRadius = 0.0;
            double doorAngleDeg = 0.0;
            int levels = 0;
            double gapBetweenFloors = 0.0;
            double windowLength = 0.0;
            bool includeStaircase = false;
            int staircaseSide = 0;
            int staircaseSteps = 0;
            double staircaseStepDepth = 0.0;
            double staircaseWidth = 0.0;
            bool includeFloorLabels = false;
            bool includeElevator = false;
            double elevatorWidthVal = 0.0;
            bool includeColumns = false;
            double columnSpacing = 0.0;
            double columnDiameter = 0.0;
            bool includeRoomNumbers = false;
            bool includeAtrium = false;
            int atriumType = 0;
            double atriumWidthVal = 0.0;
            double atriumHeightVal = 0.0;
            bool includeRoof = false;
            double roofOverhang = 0.0;
            bool includeDimensions = false;
            bool includeParkingLot = false;
            double parkingLotWidthVal = 0.0;
            double parkingLotDepthVal = 0.0;
            double parkingLotOffsetVal = 0.0;
            bool includeTrees = false;
            double treeSpacingVal = 0.0;
            bool includeSolarAnalysis = false;
            double sunAngleDeg = 0.0;
            double solarLineLengthVal = 0.0;
            bool includeSectionCut = false;
            double sectionCutOffsetVal = 0.0;
            bool includeLegend = false;

            // Retrieve inputs (indices 0–39 correspond to AddNumber/AddInteger/AddBoolean order)
            if (!DA.GetData(0, ref width)) return;
            // Any input without data stops the solve at that point, so all 40 inputs must be
            // supplied before any output appears.
            if (!DA.GetData(1, ref height)) return;
            if (!DA.GetData(2, ref corridorWidth)) return;
            if (!DA.GetData(3, ref roomCount)) return;
            if (!DA.GetData(4, ref doorRadius)) return;
            if (!DA.GetData(5, ref doorAngleDeg)) return;
            if (!DA.GetData(6, ref levels)) return;
            if (!DA.GetData(7, ref gapBetweenFloors)) return;
            if (!DA.GetData(8, ref windowLength)) return;
            if (!DA.GetData(9, ref includeStaircase)) return;
            if (!DA.GetData(10, ref staircaseSide)) return;
            if (!DA.GetData(11, ref staircaseSteps)) return;
            if (!DA.GetData(12, ref staircaseStepDepth)) return;
            if (!DA.GetData(13, ref staircaseWidth)) return;
            if (!DA.GetData(14, ref includeFloorLabels)) return;
            if (!DA.GetData(15, ref includeElevator)) return;
            if (!DA.GetData(16, ref elevatorWidthVal)) return;
            if (!DA.GetData(17, ref includeColumns)) return;
            if (!DA.GetData(18, ref columnSpacing)) return;
            if (!DA.GetData(19, ref columnDiameter)) return;
            if (!DA.GetData(20, ref includeRoomNumbers)) return;
            if (!DA.GetData(21, ref includeAtrium)) return;
            if (!DA.GetData(22, ref atriumType)) return;
            if (!DA.GetData(23, ref atriumWidthVal)) return;
            if (!DA.GetData(24, ref atriumHeightVal)) return;
            if (!DA.GetData(25, ref includeRoof)) return;
            if (!DA.GetData(26, ref roofOverhang)) return;
            if (!DA.GetData(27, ref includeDimensions)) return;
            if (!DA.GetData(28, ref includeParkingLot)) return;
            if (!DA.GetData(29, ref parkingLotWidthVal)) return;
            if (!DA.GetData(30, ref parkingLotDepthVal)) return;
            if (!DA.GetData(31, ref parkingLotOffsetVal)) return;
            if (!DA.GetData(32, ref includeTrees)) return;
            if (!DA.GetData(33, ref treeSpacingVal)) return;
            if (!DA.GetData(34, ref includeSolarAnalysis)) return;
            if (!DA.GetData(35, ref sunAngleDeg)) return;
            if (!DA.GetData(36, ref solarLineLengthVal)) return;
            if (!DA.GetData(37, ref includeSectionCut)) return;
            if (!DA.GetData(38, ref sectionCutOffsetVal)) return;
            if (!DA.GetData(39, ref includeLegend)) return;

            // Basic validations
            if (width <= 0.0 || height <= 0.0 || corridorWidth <= 0.0)
            {
                // These three sizes feed every rectangle, and a non-positive value would give
                // degenerate or inverted outlines, so the solve stops with an error.
                AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Width, height and corridorWidth must be greater than zero.");
                return;
            }
            // A corridor as wide as the building would leave zero or negative room widths on both
            // sides.
            if (corridorWidth >= width)
            {
                AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Corridor width must be less than overall width.");
                return;
            }
            // roomCount is the divisor for room height and levels drives the floor loop, so both
            // must be at least one.
            if (roomCount < 1 || levels < 1)
            {
                AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "roomCount and levels must be at least 1.");
                return;
            }

            // RhinoCommon's Arc constructor takes its sweep angle in radians.
            double doorAngleRad = doorAngleDeg * Math.PI / 180.0;

            // Shared accumulators. Every floor and the legend append to them, and they are handed
            // to the outputs only after all floors are built.
            List<Point3d> outPts = new List<Point3d>();
            List<Curve> outCrvs = new List<Curve>();
            List<TextDot> outTxts = new List<TextDot>();

            // Loop for each floor
            for (int floorIndex = 0; floorIndex < levels; floorIndex++)
            {
                // Compute floor origin for horizontal arrangement
                double originX = floorIndex * (width + gapBetweenFloors);

                // Corners of building footprint
                Point3d c0 = new Point3d(originX + 0.0, 0.0, 0.0);
                // The corners run counter-clockwise from bottom-left as c0 to c3, offset by
                // originX so each floor sits at its own place along X.
                Point3d c1 = new Point3d(originX + width, 0.0, 0.0);
                Point3d c2 = new Point3d(originX + width, height, 0.0);
                Point3d c3 = new Point3d(originX + 0.0, height, 0.0);
                // Each floor adds its four corner points to pts before anything else.
                outPts.Add(c0); outPts.Add(c1); outPts.Add(c2); outPts.Add(c3);

                // Repeating c0 closes the outline. footprint[0] to footprint[3] are c0 to c3,
                // which the roof step reads back by index.
                Polyline footprint = new Polyline(new List<Point3d> { c0, c1, c2, c3, c0 });
                outCrvs.Add(footprint.ToNurbsCurve());

                // Optional Roof Outline
                if (includeRoof && roofOverhang > 0.0)
                {
                    // Each corner is pushed outward along its diagonal from the floor center by
                    // roofOverhang, not offset square to the walls. Example: width 20, height 10,
                    // corner (0,0), center (10,5). The diagonal is about 11.18 long, so the new
                    // corner lies 13.18 from the center at about (-1.79, -0.89), which is 1.79
                    // past the side wall and 0.89 past the bottom.
                    Point3d roofCenter = new Point3d(originX + width / 2.0, height / 2.0, 0.0);
                    List<Point3d> roofPts = new List<Point3d>();
                    for (int i = 0; i < 4; i++)
                    {
                        Vector3d dirVec = footprint[i] - roofCenter;
                        double segLen = dirVec.Length;
                        // Unitize needs a non-zero vector. Validation keeps width and height
                        // positive, so no corner coincides with the center.
                        dirVec.Unitize();
                        roofPts.Add(roofCenter + dirVec * (segLen + roofOverhang));
                    }
                    roofPts.Add(roofPts[0]); // close loop

                    Polyline roofOutline = new Polyline(roofPts);
                    outCrvs.Add(roofOutline.ToNurbsCurve());
                }

                // Optional Atrium
                if (includeAtrium)
                {
                    // The atrium is centered on the floor. Its size comes straight from the
                    // inputs, with no check against the corridor or rooms.
                    Point3d atriumCenter = new Point3d(originX + width / 2.0, height / 2.0, 0.0);
                    // Type 0 draws a rectangle and adds its four corners to pts; type 1 draws an
                    // ellipse and adds only the center.
                    if (atriumType == 0)
                    {
                        // Rectangular atrium
                        Point3d a0 = new Point3d(atriumCenter.X - atriumWidthVal / 2.0, atriumCenter.Y - atriumHeightVal / 2.0, 0.0);
                        Point3d a1 = new Point3d(atriumCenter.X + atriumWidthVal / 2.0, atriumCenter.Y - atriumHeightVal / 2.0, 0.0);
                        Point3d a2 = new Point3d(atriumCenter.X + atriumWidthVal / 2.0, atriumCenter.Y + atriumHeightVal / 2.0, 0.0);
                        Point3d a3 = new Point3d(atriumCenter.X - atriumWidthVal / 2.0, atriumCenter.Y + atriumHeightVal / 2.0, 0.0);
                        Polyline atriumRect = new Polyline(new List<Point3d> { a0, a1, a2, a3, a0 });
                        outCrvs.Add(atriumRect.ToNurbsCurve());
                        outPts.Add(a0); outPts.Add(a1); outPts.Add(a2); outPts.Add(a3);
                    }
                    else if (atriumType == 1)
                    {
                        // Elliptical atrium
                        Ellipse atriumEllipse = new Ellipse(new Plane(atriumCenter, Vector3d.XAxis, Vector3d.YAxis), atriumWidthVal / 2.0, atriumHeightVal / 2.0);
                        // The radii are half the input width and height along world X and Y, so
                        // the ellipse fits the same box a rectangular atrium would fill.
                        outCrvs.Add(atriumEllipse.ToNurbsCurve());
                        outPts.Add(atriumCenter);
                    }
                }

                // Compute corridor rectangle (centered horizontally)
                double corridorX0 = originX + (width - corridorWidth) / 2.0;
                // Centered corridor example: width 20, corridorWidth 4 at originX 0 give
                // corridorX0 = 8 and corridorX1 = 12, leaving rooms 8 wide on each side. These two
                // X values also bound the doors, staircase, elevator and the column gap below.
                double corridorX1 = corridorX0 + corridorWidth;

                Point3d cor0 = new Point3d(corridorX0, 0.0, 0.0);
                Point3d cor1 = new Point3d(corridorX1, 0.0, 0.0);
                Point3d cor2 = new Point3d(corridorX1, height, 0.0);
                Point3d cor3 = new Point3d(corridorX0, height, 0.0);
                // The corridor runs the full floor height, from Y = 0 to Y = height.
                outPts.Add(cor0); outPts.Add(cor1); outPts.Add(cor2); outPts.Add(cor3);

                Polyline corridor = new Polyline(new List<Point3d> { cor0, cor1, cor2, cor3, cor0 });
                outCrvs.Add(corridor.ToNurbsCurve());

                // Rooms on both sides of the corridor
                double roomH = height / roomCount;
                // Height is split into roomCount equal bands. For example, height 10 with 4 rooms
                // gives bands 0–2.5, 2.5–5, 5–7.5 and 7.5–10. Each band yields one left room and
                // one right room.
                for (int i = 0; i < roomCount; i++)
                {
                    double y0 = i * roomH;
                    double y1 = (i + 1) * roomH;

                    // Room rectangle (left side)
                    Point3d r0 = new Point3d(originX + 0.0, y0, 0.0);
                    // The left room spans from the floor's outer wall at originX to the corridor
                    // wall at corridorX0.
                    Point3d r1 = new Point3d(corridorX0, y0, 0.0);
                    Point3d r2 = new Point3d(corridorX0, y1, 0.0);
                    Point3d r3 = new Point3d(originX + 0.0, y1, 0.0);
                    outPts.Add(r0); outPts.Add(r1); outPts.Add(r2); outPts.Add(r3);

                    Polyline roomOutlineL = new Polyline(new List<Point3d> { r0, r1, r2, r3, r0 });
                    outCrvs.Add(roomOutlineL.ToNurbsCurve());

                    // Door center at middle of shared wall
                    Point3d doorCenterL = new Point3d(corridorX0, (y0 + y1) / 2.0, 0.0);
                    // The door sits on the corridor wall at the band's mid height, and this point
                    // is also appended to pts.
                    outPts.Add(doorCenterL);

                    // Door arc pointing left
                    Plane plLeft = new Plane(doorCenterL, new Vector3d(-1.0, 0.0, 0.0), new Vector3d(0.0, 1.0, 0.0));
                    // The arc starts along the plane's X axis (-X, into the left room) and sweeps
                    // by doorAngleRad. With X = -X and Y = +Y the plane normal is -Z, so the sweep
                    // turns from -X toward +Y. At 90 degrees the arc ends doorRadius above the
                    // door center, on the wall line.
                    Arc doorArcLeft = new Arc(plLeft, doorRadius, doorAngleRad);
                    // An arc Rhino reports invalid, such as one with zero radius, is skipped with
                    // a warning instead of ending the solve, so the rest of the floor still draws.
                    if (doorArcLeft.IsValid)
                    {
                        outCrvs.Add(doorArcLeft.ToNurbsCurve());
                    }
                    else
                    {
                        AddRuntimeMessage(GH_RuntimeMessageLevel.Warning, $"Left door arc at room {i + 1} on floor {floorIndex + 1} is invalid.");
                    }

                    // Optional room label
                    if (includeRoomNumbers)
                    {
                        Point3d labelPosL = new Point3d((originX + corridorX0) / 2.0, (y0 + y1) / 2.0, 0.0);
                        // Labels read F<floor>-L<room>, both counted from 1. The third room on the
                        // left of the second floor is F2-L3.
                        outTxts.Add(new TextDot($"F{floorIndex + 1}-L{i + 1}", labelPosL));
                    }

                    // Room rectangle (right side)
                    Point3d r4 = new Point3d(corridorX1, y0, 0.0);
                    // The right room spans from the corridor wall at corridorX1 to the outer wall
                    // at originX + width.
                    Point3d r5 = new Point3d(originX + width, y0, 0.0);
                    Point3d r6 = new Point3d(originX + width, y1, 0.0);
                    Point3d r7 = new Point3d(corridorX1, y1, 0.0);
                    outPts.Add(r4); outPts.Add(r5); outPts.Add(r6); outPts.Add(r7);

                    Polyline roomOutlineR = new Polyline(new List<Point3d> { r4, r5, r6, r7, r4 });
                    outCrvs.Add(roomOutlineR.ToNurbsCurve());

                    // Door center at middle of shared wall on right
                    Point3d doorCenterR = new Point3d(corridorX1, (y0 + y1) / 2.0, 0.0);
                    outPts.Add(doorCenterR);

                    // Door arc pointing right
                    Plane plRight = new Plane(doorCenterR, new Vector3d(1.0, 0.0, 0.0), new Vector3d(0.0, 1.0, 0.0));
                    // Here X = +X and Y = +Y, so the normal is +Z and the sweep turns from +X
                    // toward +Y. This mirrors the left door across the corridor.
                    Arc doorArcRight = new Arc(plRight, doorRadius, doorAngleRad);
                    if (doorArcRight.IsValid)
                    {
                        outCrvs.Add(doorArcRight.ToNurbsCurve());
                    }
                    else
                    {
                        // Handled like the left door; the warning names the 1-based room and floor
                        // numbers.
                        AddRuntimeMessage(GH_RuntimeMessageLevel.Warning, $"Right door arc at room {i + 1} on floor {floorIndex + 1} is invalid.");
                    }

                    // Optional room label
                    if (includeRoomNumbers)
                    {
                        // The label X is the midpoint between the corridor wall and the outer
                        // wall, and its Y is the band's middle.
                        Point3d labelPosR = new Point3d((corridorX1 + (originX + width)) / 2.0, (y0 + y1) / 2.0, 0.0);
                        outTxts.Add(new TextDot($"F{floorIndex + 1}-R{i + 1}", labelPosR));
                    }
                }

                // Windows centered on each exterior wall
                Point3d bottomMid = new Point3d(originX + width / 2.0, 0.0, 0.0);
                // These four wall midpoints are reused later as the origins of the solar rays.
                Point3d topMid = new Point3d(originX + width / 2.0, height, 0.0);
                Point3d leftMid = new Point3d(originX, height / 2.0, 0.0);
                Point3d rightMid = new Point3d(originX + width, height / 2.0, 0.0);

                // Windows are always drawn, centered on each wall and windowLength long. They are
                // not clipped, so a length above the wall length runs past the corners.
                Line bottomWindow = new Line(
                    new Point3d(bottomMid.X - windowLength / 2.0, 0.0, 0.0),
                    new Point3d(bottomMid.X + windowLength / 2.0, 0.0, 0.0)
                );
                Line topWindow = new Line(
                    new Point3d(topMid.X - windowLength / 2.0, height, 0.0),
                    new Point3d(topMid.X + windowLength / 2.0, height, 0.0)
                );
                Line leftWindow = new Line(
                    new Point3d(originX, leftMid.Y - windowLength / 2.0, 0.0),
                    new Point3d(originX, leftMid.Y + windowLength / 2.0, 0.0)
                );
                Line rightWindow = new Line(
                    new Point3d(originX + width, rightMid.Y - windowLength / 2.0, 0.0),
                    new Point3d(originX + width, rightMid.Y + windowLength / 2.0, 0.0)
                );

                outCrvs.Add(bottomWindow.ToNurbsCurve());
                outCrvs.Add(topWindow.ToNurbsCurve());
                outCrvs.Add(leftWindow.ToNurbsCurve());
                outCrvs.Add(rightWindow.ToNurbsCurve());

                // Optional Staircase
                if (includeStaircase && staircaseSteps > 0 && staircaseStepDepth > 0.0 && staircaseWidth > 0.0)
                {
                    // Drawn only when all three stair sizes are positive. The stairs start at Y =
                    // 0, flush with one corridor wall, and run upward totalDepth = steps ×
                    // stepDepth, which is not limited to the floor height. Side 0 uses corridorX0
                    // and side 1 uses corridorX1; other values draw nothing.
                    if (staircaseSide == 0)
                    {
                        // Left staircase: vertical steps from bottom to top
                        double totalDepth = staircaseSteps * staircaseStepDepth;
                        // The box spans staircaseWidth to the right of the left corridor wall.
                        Point3d p0 = new Point3d(corridorX0, 0.0, 0.0);
                        Point3d p1 = new Point3d(corridorX0 + staircaseWidth, 0.0, 0.0);
                        Point3d p2 = new Point3d(corridorX0 + staircaseWidth, totalDepth, 0.0);
                        Point3d p3 = new Point3d(corridorX0, totalDepth, 0.0);
                        Polyline stairRect = new Polyline(new List<Point3d> { p0, p1, p2, p3, p0 });
                        outCrvs.Add(stairRect.ToNurbsCurve());

                        // Horizontal dividing lines (each tread)
                        for (int s = 1; s < staircaseSteps; s++)
                        {
                            // Only steps − 1 inner lines are needed because the box's bottom and
                            // top edges bound the first and last treads. For example, 5 steps of
                            // depth 1 give lines at Y = 1, 2, 3 and 4 inside a box 5 deep.
                            double yLine = s * staircaseStepDepth;
                            Line treadLine = new Line(new Point3d(corridorX0, yLine, 0.0), new Point3d(corridorX0 + staircaseWidth, yLine, 0.0));
                            outCrvs.Add(treadLine.ToNurbsCurve());
                        }
                    }
                    else if (staircaseSide == 1)
                    {
                        // Right staircase
                        double totalDepth = staircaseSteps * staircaseStepDepth;
                        // Mirror of the left case: the box spans from corridorX1 − staircaseWidth
                        // to corridorX1.
                        Point3d p0 = new Point3d(corridorX1 - staircaseWidth, 0.0, 0.0);
                        Point3d p1 = new Point3d(corridorX1, 0.0, 0.0);
                        Point3d p2 = new Point3d(corridorX1, totalDepth, 0.0);
                        Point3d p3 = new Point3d(corridorX1 - staircaseWidth, totalDepth, 0.0);
                        Polyline stairRect = new Polyline(new List<Point3d> { p0, p1, p2, p3, p0 });
                        outCrvs.Add(stairRect.ToNurbsCurve());

                        // Same tread rule as the left staircase, with lines running between the
                        // box's two X edges.
                        for (int s = 1; s < staircaseSteps; s++)
                        {
                            double yLine = s * staircaseStepDepth;
                            Line treadLine = new Line(new Point3d(corridorX1 - staircaseWidth, yLine, 0.0),
                                                      new Point3d(corridorX1, yLine, 0.0));
                            outCrvs.Add(treadLine.ToNurbsCurve());
                        }
                    }
                }

                // Optional Elevator Shaft
                if (includeElevator && elevatorWidthVal > 0.0)
                {
                    // Side placement needs only includeStaircase and enough corridor for both
                    // widths; it does not repeat the staircase block's step and size checks.
                    // Example: corridor 4, staircase 1.5, elevator 2 gives 4 ≥ 3.5, so the shaft
                    // goes to the wall opposite the stairs. With elevator 3 the sum 4.5 fails the
                    // test and the centered shaft is used instead.
                    if (includeStaircase && corridorWidth >= staircaseWidth + elevatorWidthVal)
                    {
                        if (staircaseSide == 0)
                        {
                            // Staircase on the left: shaft against the right corridor wall
                            double eX = corridorX1 - elevatorWidthVal;
                            // In every branch the shaft is a square of side elevatorWidth,
                            // centered vertically on the floor.
                            double eY0 = (height - elevatorWidthVal) / 2.0;
                            Polyline shaftOutline = new Polyline(new List<Point3d>
                            {
                                new Point3d(eX, eY0, 0.0),
                                new Point3d(eX + elevatorWidthVal, eY0, 0.0),
                                new Point3d(eX + elevatorWidthVal, eY0 + elevatorWidthVal, 0.0),
                                new Point3d(eX, eY0 + elevatorWidthVal, 0.0),
                                new Point3d(eX, eY0, 0.0)
                            });
                            outCrvs.Add(shaftOutline.ToNurbsCurve());
                        }
                        else
                        {
                            // Staircase on the right: shaft against the left corridor wall
                            double eX = corridorX0;
                            // Any staircaseSide other than 0 lands here, so the shaft sits against
                            // corridorX0.
                            double eY0 = (height - elevatorWidthVal) / 2.0;
                            Polyline shaftOutline = new Polyline(new List<Point3d>
                            {
                                new Point3d(eX, eY0, 0.0),
                                new Point3d(eX + elevatorWidthVal, eY0, 0.0),
                                new Point3d(eX + elevatorWidthVal, eY0 + elevatorWidthVal, 0.0),
                                new Point3d(eX, eY0 + elevatorWidthVal, 0.0),
                                new Point3d(eX, eY0, 0.0)
                            });
                            outCrvs.Add(shaftOutline.ToNurbsCurve());
                        }
                    }
                    else
                    {
                        // Elevator in the middle of the corridor
                        double eX = corridorX0 + (corridorWidth - elevatorWidthVal) / 2.0;
                        // Centered shaft example: corridor 4 and elevator 2 give eX = corridorX0 +
                        // 1, leaving 1 unit on each side.
                        double eY0 = (height - elevatorWidthVal) / 2.0;
                        Polyline shaftOutline = new Polyline(new List<Point3d>
                        {
                            new Point3d(eX, eY0, 0.0),
                            new Point3d(eX + elevatorWidthVal, eY0, 0.0),
                            new Point3d(eX + elevatorWidthVal, eY0 + elevatorWidthVal, 0.0),
                            new Point3d(eX, eY0 + elevatorWidthVal, 0.0),
                            new Point3d(eX, eY0, 0.0)
                        });
                        outCrvs.Add(shaftOutline.ToNurbsCurve());
                    }
                }

                // Optional Column Grid
                if (includeColumns && columnSpacing > 0.0 && columnDiameter > 0.0)
                {
                    // Column centers start one diameter in from the outer walls and step by
                    // columnSpacing while they stay at least one diameter from the far walls.
                    // Example: width 20, height 10, diameter 1, spacing 5, corridor 8–12 at
                    // originX 0 gives X = 1, 6, 11, 16 and Y = 1, 6. X = 11 lies inside the
                    // corridor, so 6 columns remain.
                    double offsetX = columnDiameter;
                    double x = originX + offsetX;
                    while (x <= originX + width - offsetX)
                    {
                        double y = columnDiameter;
                        // Y restarts at one diameter for every X column, so the grid is
                        // rectangular.
                        while (y <= height - columnDiameter)
                        {
                            // Avoid placing columns inside corridor area
                            if (!(x > corridorX0 && x < corridorX1))
                            {
                                // The corridor test is strict, so a center exactly on a corridor
                                // wall still gets a column.
                                Circle colCircle = new Circle(new Point3d(x, y, 0.0), columnDiameter / 2.0);
                                outCrvs.Add(colCircle.ToNurbsCurve());
                                // Each kept column also adds its center to pts.
                                outPts.Add(new Point3d(x, y, 0.0));
                            }
                            y += columnSpacing;
                        }
                        x += columnSpacing;
                    }
                }

                // Optional Floor Number Text
                if (includeFloorLabels)
                {
                    // The floor label sits at the floor center, the same spot used for the atrium
                    // and roof centers.
                    Point3d labelPos = new Point3d(originX + width / 2.0, height / 2.0, 0.0);
                    outTxts.Add(new TextDot($"Floor {floorIndex + 1}", labelPos));
                }

                // Optional Dimension annotations: building width & height
                if (includeDimensions)
                {
                    // Width below footprint
                    double gapY = 3.0;
                    // Dimension lines sit a fixed 3 units outside the footprint, with ticks 1 unit
                    // long and text 1.5 units out. These offsets do not scale with the building.
                    Point3d dimStart = new Point3d(originX + 0.0, -gapY, 0.0);
                    Point3d dimEnd = new Point3d(originX + width, -gapY, 0.0);
                    outCrvs.Add(new Line(dimStart, dimEnd).ToNurbsCurve());
                    // Tick marks at ends
                    outCrvs.Add(new Line(new Point3d(originX + 0.0, -gapY - 1.0, 0.0), dimStart).ToNurbsCurve());
                    // The width text below uses format F1, one decimal place in the current
                    // culture, so 20 becomes 20.0.
                    outCrvs.Add(new Line(new Point3d(originX + width, -gapY - 1.0, 0.0), dimEnd).ToNurbsCurve());
                    // Dimension text
                    outTxts.Add(new TextDot(width.ToString("F1"), new Point3d(originX + width / 2.0, -gapY - 1.5, 0.0)));

                    // Height left of footprint
                    double gapX = 3.0;
                    // The height dimension mirrors the width one, running vertically 3 units left
                    // of the floor's left wall.
                    Point3d dimStartH = new Point3d(originX - gapX, 0.0, 0.0);
                    Point3d dimEndH = new Point3d(originX - gapX, height, 0.0);
                    outCrvs.Add(new Line(dimStartH, dimEndH).ToNurbsCurve());
                    // Ticks
                    outCrvs.Add(new Line(new Point3d(originX - gapX - 1.0, 0.0, 0.0), dimStartH).ToNurbsCurve());
                    outCrvs.Add(new Line(new Point3d(originX - gapX - 1.0, height, 0.0), dimEndH).ToNurbsCurve());
                    // Dimension text
                    outTxts.Add(new TextDot(height.ToString("F1"), new Point3d(originX - gapX - 1.5, height / 2.0, 0.0)));
                }

                // Optional Parking Lot & Trees
                if (includeParkingLot)
                {
                    // The lot hangs below the building, from Y = −parkingLotOffset down by
                    // parkingLotDepth, starting at the floor's left edge. Its width is separate
                    // from the building width, and a lot is drawn under every floor.
                    Point3d pl0 = new Point3d(originX, -parkingLotOffsetVal, 0.0);
                    Point3d pl1 = new Point3d(originX + parkingLotWidthVal, -parkingLotOffsetVal, 0.0);
                    Point3d pl2 = new Point3d(originX + parkingLotWidthVal, -parkingLotOffsetVal - parkingLotDepthVal, 0.0);
                    Point3d pl3 = new Point3d(originX, -parkingLotOffsetVal - parkingLotDepthVal, 0.0);
                    Polyline plOutline = new Polyline(new List<Point3d> { pl0, pl1, pl2, pl3, pl0 });
                    outCrvs.Add(plOutline.ToNurbsCurve());

                    if (includeTrees && treeSpacingVal > 0.0)
                    {
                        // Tree circles have radius spacing/4, so neighbouring circles are half a
                        // spacing apart. Centers start half a spacing inside the lot edges; for
                        // example, lot width 20 and spacing 5 give X offsets of 2.5, 7.5, 12.5 and
                        // 17.5.
                        double radius = treeSpacingVal / 4.0;
                        for (double x = originX + treeSpacingVal / 2.0; x <= originX + parkingLotWidthVal - treeSpacingVal / 2.0; x += treeSpacingVal)
                        {
                            // Y runs from the lot's bottom edge up toward Y = −parkingLotOffset,
                            // with the same half-spacing inset. If the lot is shallower than one
                            // spacing, this loop runs zero times.
                            for (double y = -parkingLotOffsetVal - parkingLotDepthVal + treeSpacingVal / 2.0; y <= -parkingLotOffsetVal - treeSpacingVal / 2.0; y += treeSpacingVal)
                            {
                                Circle treeCircle = new Circle(new Point3d(x, y, 0.0), radius);
                                outCrvs.Add(treeCircle.ToNurbsCurve());
                            }
                        }
                    }
                }

                // Optional Solar Analysis: rays from the middle of each exterior wall
                if (includeSolarAnalysis && solarLineLengthVal > 0.0)
                {
                    // The sun direction is a unit vector in the XY plane; 45 degrees gives about
                    // (0.707, 0.707). All four rays are parallel and solarLineLength long.
                    double angleRad = sunAngleDeg * Math.PI / 180.0;
                    Vector3d sunDir = new Vector3d(Math.Cos(angleRad), Math.Sin(angleRad), 0.0);
                    // Bottom wall ray
                    Line bottomRay = new Line(bottomMid, bottomMid + sunDir * solarLineLengthVal);
                    // Top wall ray
                    Line topRay = new Line(topMid, topMid + sunDir * solarLineLengthVal);
                    // Left wall ray
                    Line leftRay = new Line(leftMid, leftMid + sunDir * solarLineLengthVal);
                    // Right wall ray
                    Line rightRay = new Line(rightMid, rightMid + sunDir * solarLineLengthVal);

                    outCrvs.Add(bottomRay.ToNurbsCurve());
                    outCrvs.Add(topRay.ToNurbsCurve());
                    outCrvs.Add(leftRay.ToNurbsCurve());
                    outCrvs.Add(rightRay.ToNurbsCurve());
                }

                // Optional Section Cut Line
                if (includeSectionCut)
                {
                    // The cut line spans the full floor height at the floor's center X plus the
                    // offset, and the offset is not limited to the footprint.
                    Point3d sectionStart = new Point3d(originX + width / 2.0 + sectionCutOffsetVal, 0.0, 0.0);
                    Point3d sectionEnd = new Point3d(originX + width / 2.0 + sectionCutOffsetVal, height, 0.0);
                    outCrvs.Add(new Line(sectionStart, sectionEnd).ToNurbsCurve());
                }
            }

            // Optional Legend Panel (placed to the right of the last floor)
            if (includeLegend)
            {
                // The legend starts 10 units past where a next floor would begin. For example, 3
                // levels, width 20 and gap 5 give X = 85, while the last floor ends at 70.
                double legendX = levels * (width + gapBetweenFloors) + 10.0;
                // The legend's top entry sits level with the building's top edge.
                double legendY = height;
                List<string> legendItems = new List<string>
                {
                    "Legend:",
                    "B: Building Footprint",
                    "C: Corridor",
                    "R: Room",
                    "D: Door Arc",
                    "W: Window",
                    "S: Staircase",
                    "E: Elevator",
                    "Col: Column",
                    "A: Atrium",
                    "R: Roof",
                    "Dim: Dimensions",
                    "P: Parking Lot",
                    "T: Tree",
                    "Solar: Solar Analysis",
                    "Sec: Section Cut"
                };
                for (int i = 0; i < legendItems.Count; i++)
                {
                    // Entries step 3 units downward, so the 16 items fill a column from Y = height
                    // down to Y = height − 45.
                    Point3d pos = new Point3d(legendX, legendY - i * 3.0, 0.0);
                    outTxts.Add(new TextDot(legendItems[i], pos));
                }
            }

            // Assign outputs
            DA.SetDataList(0, outPts);
            DA.SetDataList(1, outCrvs);
            DA.SetDataList(2, outTxts);
        }

        /// <summary>
        /// No custom icon bitmap is supplied for the component.
        /// </summary>
        protected override System.Drawing.Bitmap Icon => null;

        /// <summary>
        /// Grasshopper identifies this component in saved definitions by this GUID, so it has to
        /// stay fixed for existing files to load it.
        /// </summary>
        public override Guid ComponentGuid => new Guid("db06b6c0-1f61-43e6-ba22-170631dcdcec");
    }
}
