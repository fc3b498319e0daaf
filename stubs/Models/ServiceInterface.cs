// Stand-in for the outside ServiceInterface assembly: the test parameters that a caller hands the
// designer, as interfaces and as plain classes that a caller fills in. Not the real assembly.
using System.Collections.Generic;
using System.Drawing;
using Agilent.B1500.DataModels;

namespace Agilent.B1500.Test.Methods.ApplicationTest.ServiceInterface
{
    public interface IParameter
    {
        string Name { get; }

        ParameterAlignment Alignment { get; }
    }

    public interface IParameterDefinition
    {
        IParameter Model { get; }
    }

    public interface IParameterDefinitionSet
    {
        int Count { get; }

        IParameterDefinition this[int index] { get; }

        DiagramLoader DiagramLoader { get; }
    }

    /// <summary>Where and how a parameter's editor is laid out.</summary>
    public class ParameterAlignment
    {
        public bool Optional;
        public ParameterAlignmentPivot Pivot;
        public QualifiedDoubleBase Left = new IntegralQualifiedDouble(0);
        public QualifiedDoubleBase Top = new IntegralQualifiedDouble(0);
        public QualifiedDoubleBase Width = new IntegralQualifiedDouble(0);
    }

    public class Parameter : IParameter
    {
        private string name;
        private ParameterAlignment alignment = new ParameterAlignment();

        public Parameter(string name)
        {
            this.name = name;
        }

        public string Name
        {
            get { return this.name; }
        }

        public ParameterAlignment Alignment
        {
            get { return this.alignment; }
        }
    }

    public class ParameterDefinition : IParameterDefinition
    {
        private IParameter model;

        public ParameterDefinition(IParameter model)
        {
            this.model = model;
        }

        public IParameter Model
        {
            get { return this.model; }
        }
    }

    /// <summary>Loads the set's diagram picture from a file.</summary>
    public class DiagramLoader
    {
        private string path;

        public DiagramLoader(string path)
        {
            this.path = path;
        }

        /// <summary>The picture file; empty when the set has no diagram.</summary>
        public string Path
        {
            get { return this.path; }
        }

        public Bitmap CreateBitmap()
        {
            return new Bitmap(this.path);
        }
    }

    public class ParameterDefinitionSet : IParameterDefinitionSet
    {
        private List<IParameterDefinition> definitions = new List<IParameterDefinition>();
        private DiagramLoader diagramLoader;

        public ParameterDefinitionSet(DiagramLoader diagramLoader)
        {
            this.diagramLoader = diagramLoader;
        }

        public int Count
        {
            get { return this.definitions.Count; }
        }

        public IParameterDefinition this[int index]
        {
            get { return this.definitions[index]; }
        }

        public DiagramLoader DiagramLoader
        {
            get { return this.diagramLoader; }
        }

        public void Add(IParameterDefinition definition)
        {
            this.definitions.Add(definition);
        }
    }
}
