namespace Agilent.B1500.Test.Creation.ApplicationTest.Design
{
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using Agilent.B1500.InterOpModels;
	using Agilent.B1500.GuiModels;
	using Agilent.B1500.Test.Methods.ApplicationTest.ServiceInterface;

	/// <summary>
	/// Coordinate <see cref="TestParameterPaneUI"/> and it's models.
	/// </summary>
	public class TestParameterPaneCoordinator : MultiAutoRefHolder
	{		
			
		private IParameterDefinitionSet paramDefinitions;

		private TestParameterPaneUI ui;
		private List<ParameterCoordinator> paramCoords;

		private IParameterDefinition[] result;
		private bool orderChanged;
		
		/// <summary>
		/// Constructor with parameters.
		/// </summary>		
		public TestParameterPaneCoordinator(IParameterDefinitionSet paramDefinitions, IParameterUIProvider provider) : base(paramDefinitions)
		{
			if(paramDefinitions == null || provider == null)
			{
				throw new ArgumentNullException();
			}
			
			this.paramDefinitions = paramDefinitions;
			
			// A diagram bitmap is created only when the loader has a non-empty path. Otherwise the
			// pane gets null.
			this.ui = new TestParameterPaneUI(
				this.paramDefinitions.DiagramLoader.Path != System.String.Empty
				? this.paramDefinitions.DiagramLoader.CreateBitmap()
				: null);			

			this.paramCoords = new List<ParameterCoordinator>();						

			for(int i = 0; i < paramDefinitions.Count; i++)
			{
				IParameter param = paramDefinitions[i].Model;

				// Optional parameters get no editor and never appear in Parameters. The index i is
				// their position in the full definition set, including optional entries.
				if(!param.Alignment.Optional)
				{
					ParameterCoordinator coord = new ParameterCoordinator(param, provider.Create(param), i);
					
					this.paramCoords.Add(coord);
					this.ui.Add(coord.UI);
				}
			}

			// Parameters stays empty until Flush runs.
			this.result = new IParameterDefinition[0];
			this.orderChanged = false;
		}
	

		/// <summary>
		/// Array of no optional <see cref="IParameterDefinition"/>.
		/// </summary>
		public IParameterDefinition[] Parameters
		{
			get
			{
				return this.result;
			}
		}

		/// <summary>
		/// <see cref="TestParameterPaneUI"/>
		/// </summary>
		public TestParameterPaneUI UI
		{
			get
			{
				return this.ui;
			}
		}

		/// <summary>
		/// Whether parameter order has been changed or no.
		/// </summary>
		public bool ParameterOrderChanged
		{
			get
			{
				return this.orderChanged;
			}
		}
		
		/// <summary>
		/// Execute coordinating between ui and models.
		/// </summary>
		public void Flush()
		{	
			foreach(ParameterCoordinator coord in paramCoords)
			{
				coord.Flush();
			}

			// Editors are flushed before sorting, so the result reflects their latest values and
			// tab order.
			this.result = this.SortDefinitions();
		}

		/// <summary>
		/// Releases the unmanaged resources used by the <see cref="TestParameterPaneCoordinator"/>
		/// and optionally releases the managed resources. 
		/// </summary>		
		protected override void Dispose(bool disposing)
		{
			this.result = null;

			if(this.ui != null)
			{
				// Parameter editors are detached from the pane before their coordinators are
				// disposed. The pane itself is disposed last.
				this.ui.ClearParameterUI() ;
			}

			if(this.paramCoords != null)
			{
				foreach(ParameterCoordinator coord in paramCoords)
				{
					coord.Dispose();
				}
				this.paramCoords.Clear();
				this.paramCoords = null;
			}

			if(this.ui != null)
			{
				this.ui.Dispose();
			}
			this.ui = null;

			this.paramDefinitions = null;

			base.Dispose (disposing);			
		}

		private IParameterDefinition[] SortDefinitions()
		{
			this.paramCoords.Sort(new TabIndexComparer());

			IParameterDefinition[] arr = new IParameterDefinition[paramCoords.Count];
			int previousIdx = -1;
 
			for(int i = 0; i < arr.Length; i++)
			{
				// idx indexes the full definition set, including optional entries, so the order has
				// changed only where idx falls below the index of the parameter before it.
				int idx = IndexOf(paramCoords[i].Parameter);

				if(idx < previousIdx)
				{
					// Once this flag is set, it is never cleared. A later Flush that restores the
					// original order still reports true.
					this.orderChanged = true;
				}

				previousIdx = idx;
				arr[i] = this.paramDefinitions[idx];				
			}

			return arr;
		}

		private int IndexOf(IParameter parameter)
		{
			// Matching uses reference equality on the model. A parameter missing from the set
			// throws ArgumentException.
			for(int i = 0, j = this.paramDefinitions.Count; i < j; i++)
			{
				if(parameter == this.paramDefinitions[i].Model)
				{
					return i;
				}
			}

			throw new ArgumentException();
		}

		private class TabIndexComparer : IComparer<ParameterCoordinator>
		{			
			/// <summary>
			/// This comparer never returns 0. Equal outer tab indexes are broken by the inner
			/// control's tab index, and full ties return 1.
			/// </summary>
			public int Compare(ParameterCoordinator lhs, ParameterCoordinator rhs)
			{
				if(lhs.UI.TabIndex < rhs.UI.TabIndex)
				{
					return -1;
				}
				else if(lhs.UI.TabIndex == rhs.UI.TabIndex)
				{
					if(lhs.UI.Surface.Control.TabIndex < rhs.UI.Surface.Control.TabIndex)
					{
						return -1;
					}
					else
					{					
						return 1;
					}
				}
				else
				{
					return 1;
				}
			}
		}
	}
}
