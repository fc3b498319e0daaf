// Stand-in for the outside InterOpModels assembly: holders that keep a reference to a model until
// they are disposed. Not the real assembly.
using System;

namespace Agilent.B1500.InterOpModels
{
    /// <summary>Holds one model until disposed.</summary>
    public class SingleAutoRefHolder : IDisposable
    {
        private object model;

        public SingleAutoRefHolder(object model)
        {
            this.model = model;
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>Lets the held model go.</summary>
        protected virtual void Dispose(bool disposing)
        {
            this.model = null;
        }
    }

    /// <summary>Holds a model made of several models, such as a set, until disposed.</summary>
    public class MultiAutoRefHolder : SingleAutoRefHolder
    {
        public MultiAutoRefHolder(object models) : base(models)
        {
        }
    }
}
