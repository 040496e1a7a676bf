using UnityEngine;

namespace Valsaza.Lib.View
{
	//generic abstract class for a view wrapper
	public class IView : FContainer
	{
		/// <summary>
		/// The view name is fixed at construction.
		/// </summary>
		private string _viewName;
		
		public IView(string n)
		{
			_viewName = n;
		}

		/// <summary>
		/// Empty by default, for subclasses to fill in.
		/// </summary>
		public virtual void LoadView()
		{}
		
		public string ViewName
		{
			get { return _viewName; }
		}
	}
}
