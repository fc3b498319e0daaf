// Stand-in for the outside DataModels assembly: the qualified numbers and the alignment pivot of
// a parameter. Not the real assembly.
namespace Agilent.B1500.DataModels
{
    /// <summary>A number with its value.</summary>
    public class QualifiedDoubleBase
    {
        private double value;

        public QualifiedDoubleBase(double value)
        {
            this.value = value;
        }

        public double Value
        {
            get { return this.value; }
        }
    }

    /// <summary>A whole number.</summary>
    public class IntegralQualifiedDouble : QualifiedDoubleBase
    {
        public IntegralQualifiedDouble(int value) : base(value)
        {
        }
    }

    /// <summary>The side a parameter's position refers to.</summary>
    public enum ParameterAlignmentPivot
    {
        LeftOrTop,
        RightOrBottom
    }
}
