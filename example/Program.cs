/*
 * Builds the Blueprint Generator component, fills its inputs from the name=value lines of the file
 * named by the first argument, solves it once, and prints each output's items followed by the
 * runtime messages grouped by level. Every value goes in as a trimmed string, and the host's
 * GetData converts it to the input's type.
 */
using System;
using System.IO;
using System.Linq;

using Grasshopper.Kernel;
using MyGrasshopperAssembly1;
using Rhino.Geometry;

namespace Example
{
    /// <summary>
    /// Does the Grasshopper host's part for the Blueprint Generator: gives it the inputs of a
    /// name=value file, solves it and prints what comes out.
    /// </summary>
    public static class Program
    {
        public static void Main(string[] args)
        {
            MyGrasshopperAssemblyComponent1 component = new MyGrasshopperAssemblyComponent1();
            Console.WriteLine($"{component.Name} ({component.NickName}), {component.Category}/{component.SubCategory}");

            foreach (string line in File.ReadAllLines(args[0]))
            {
                // A limit of 2 keeps any later '=' inside the value. A line with no '=' gives a
                // single part, and then nameValue[1] throws.
                string[] nameValue = line.Split('=', 2);
                GH_Param input = component.Params.Input.Find(p => p.Name == nameValue[0].Trim());
                if (input == null)
                {
                    Console.WriteLine($"No input is named '{nameValue[0].Trim()}'.");
                    continue;
                }
                // Clearing first means that a name given twice keeps only its last value.
                input.Data.Clear();
                input.Data.Add(nameValue[1].Trim());
            }

            component.ComputeData();

            foreach (GH_Param output in component.Params.Output)
            {
                Console.WriteLine($"{output.Name} ({output.Data.Count}):");
                foreach (object item in output.Data)
                    Console.WriteLine("  " + Describe(item));
            }
            // Levels print in the enum's order, so warnings come before errors.
            foreach (GH_RuntimeMessageLevel level in Enum.GetValues<GH_RuntimeMessageLevel>())
                foreach (string message in component.RuntimeMessages(level))
                    Console.WriteLine($"{level}: {message}");
        }

        private static string Describe(object item)
        {
            switch (item)
            {
                case NurbsCurve curve:
                    string points = string.Join(" ", curve.Points.Select(cp => cp.Location.ToString()));
                    return $"degree {curve.Degree}, {(curve.IsClosed ? "closed" : "open")}: {points}";
                case TextDot dot:
                    return $"\"{dot.Text}\" at {dot.Point}";
                default:
                    return item.ToString();
            }
        }
    }
}
