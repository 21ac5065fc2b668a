/*
 * Adds nothing to ShadowedTextLabel; it only passes the context to the base constructor.
 */
using Android.Text;
using Android.Graphics;
using Android.Widget;

namespace DalraVel
{
	public class ContentHost : ShadowedTextLabel
	{
		#region ::::INIT/DISPOSE::::
		public ContentHost (object context) : base (context)
		{
		}
        #endregion
    }
}
