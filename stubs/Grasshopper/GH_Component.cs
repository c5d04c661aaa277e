// Stand-in for the Grasshopper host API (Grasshopper.Kernel), which ships only inside Rhino and is served
// by no package registry. It holds just what the component calls and the little a host needs to run it:
// params registered in order, each holding its data, a solve over them, and runtime messages.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;

namespace Grasshopper.Kernel
{
    public enum GH_ParamAccess { item, list }

    public enum GH_RuntimeMessageLevel { Warning, Error }

    /// <summary>One input or output of a component, with the data it holds.</summary>
    public class GH_Param
    {
        public GH_Param(string name) { Name = name; }

        public string Name { get; }
        public List<object> Data { get; } = new List<object>();
    }

    public class GH_ComponentParamServer
    {
        public List<GH_Param> Input { get; } = new List<GH_Param>();
        public List<GH_Param> Output { get; } = new List<GH_Param>();
    }

    public interface IGH_DataAccess
    {
        bool GetData<T>(int index, ref T destination);
        bool SetDataList(int index, IEnumerable data);
    }

    public abstract class GH_Component
    {
        private readonly List<KeyValuePair<GH_RuntimeMessageLevel, string>> messages =
            new List<KeyValuePair<GH_RuntimeMessageLevel, string>>();

        protected GH_Component(string name, string nickname, string description, string category, string subCategory)
        {
            Name = name;
            NickName = nickname;
            Description = description;
            Category = category;
            SubCategory = subCategory;
            RegisterInputParams(new GH_InputParamManager(Params.Input));
            RegisterOutputParams(new GH_OutputParamManager(Params.Output));
        }

        public string Name { get; }
        public string NickName { get; }
        public string Description { get; }
        public string Category { get; }
        public string SubCategory { get; }
        public GH_ComponentParamServer Params { get; } = new GH_ComponentParamServer();

        protected abstract void RegisterInputParams(GH_InputParamManager pManager);
        protected abstract void RegisterOutputParams(GH_OutputParamManager pManager);
        protected abstract void SolveInstance(IGH_DataAccess DA);

        protected virtual System.Drawing.Bitmap Icon => null;
        public abstract Guid ComponentGuid { get; }

        /// <summary>Solves the component anew over the data its inputs hold.</summary>
        public void ComputeData()
        {
            foreach (GH_Param output in Params.Output)
                output.Data.Clear();
            messages.Clear();
            SolveInstance(new DataAccess(this));
        }

        public void AddRuntimeMessage(GH_RuntimeMessageLevel level, string text)
        {
            messages.Add(new KeyValuePair<GH_RuntimeMessageLevel, string>(level, text));
        }

        public IList<string> RuntimeMessages(GH_RuntimeMessageLevel level)
        {
            return messages.FindAll(m => m.Key == level).ConvertAll(m => m.Value);
        }

        public class GH_InputParamManager
        {
            private readonly List<GH_Param> parameters;

            internal GH_InputParamManager(List<GH_Param> parameters) { this.parameters = parameters; }

            /// <summary>
            /// Only the name is kept. The nickname, description and access are ignored, and nothing
            /// is returned, whereas Grasshopper's manager builds a typed parameter that holds them
            /// and returns its index.
            /// </summary>
            public void AddNumberParameter(string name, string nickname, string description, GH_ParamAccess access) =>
                parameters.Add(new GH_Param(name));

            public void AddIntegerParameter(string name, string nickname, string description, GH_ParamAccess access) =>
                parameters.Add(new GH_Param(name));

            public void AddBooleanParameter(string name, string nickname, string description, GH_ParamAccess access) =>
                parameters.Add(new GH_Param(name));
        }

        public class GH_OutputParamManager
        {
            private readonly List<GH_Param> parameters;

            internal GH_OutputParamManager(List<GH_Param> parameters) { this.parameters = parameters; }

            /// <summary>
            /// Output parameters also keep only their name and are untyped here, whereas
            /// Grasshopper registers a point, curve or geometry parameter with its access.
            /// </summary>
            public void AddPointParameter(string name, string nickname, string description, GH_ParamAccess access) =>
                parameters.Add(new GH_Param(name));

            public void AddCurveParameter(string name, string nickname, string description, GH_ParamAccess access) =>
                parameters.Add(new GH_Param(name));

            public void AddGeometryParameter(string name, string nickname, string description, GH_ParamAccess access) =>
                parameters.Add(new GH_Param(name));
        }

        private class DataAccess : IGH_DataAccess
        {
            private readonly GH_Component component;

            public DataAccess(GH_Component component) { this.component = component; }

            public bool GetData<T>(int index, ref T destination)
            {
                GH_Param input = component.Params.Input[index];
                if (input.Data.Count > 0 && input.Data[0] != null)
                {
                    try
                    {
                        destination = (T)Convert.ChangeType(input.Data[0], typeof(T), CultureInfo.InvariantCulture);
                        return true;
                    }
                    catch (Exception e) when (e is FormatException || e is InvalidCastException || e is OverflowException)
                    {
                    }
                }
                component.AddRuntimeMessage(GH_RuntimeMessageLevel.Warning, $"Input parameter {input.Name} failed to collect data");
                return false;
            }

            public bool SetDataList(int index, IEnumerable data)
            {
                foreach (object item in data)
                    component.Params.Output[index].Data.Add(item);
                return true;
            }
        }
    }
}
