using System;
namespace DalraVel
{
		/// <summary>
		/// Text shown with a shadow, sized to fit its text; the outer frame is always resized along
		/// with the inner label.
		/// </summary>
		public class TextLabel : ContainerFrame
		{
			private object context;
			private ShadowedTextLabel label;
			private bool disposed;
			/// <summary>
			/// These setters have no getters and forward straight to the inner label.
			/// </summary>
			public Brush2 Font{set { label.SetTextColor(value);}}
			public Alignment2 Alignment{
				set 
				{ 
					label.SetFontStyle(value); UpdateSize();
				}
			}
			double fontSize;
			public double FontSize
			{set{
					// Equal values return early, so no remeasure or resize happens.
					if(value!=fontSize)
					{
						fontSize=value;
						label.SetTextSize(fontSize);
						UpdateSize();
					}
				}
			}
			public string Text{ set{ if(label.Text!=value){ label.Text=value; UpdateSize();}}}
			/// <summary>
			/// Empty or null text gives a size of 0 by 0 rather than measuring; width is unbounded,
			/// so the text is measured on one line's natural width.
			/// </summary>
			void UpdateSize()
			{
				var size=new Size(0,0);
				if(!string.IsNullOrEmpty(label.Text))
				{
					size=label.MeasureText(label.Text,Double.MaxValue, this.fontSize);
				}
				label.SetBounds(0,0,size.Width,size.Height);
				SetSize(size.Width,size.Height);
			}
			
			public TextLabel(object owner):base(owner)
			{
				context=owner;
				label=new ShadowedTextLabel(context);
				label.DebugName="rgm";
				label.SetGravity(TextAlignment.Center);
				AddChild(label);
			}
			/// <summary>
			/// Removes the label from the children before disposing it; a second call returns at
			/// once.
			/// </summary>
			protected override void Dispose(bool disposing)
			{
				if (disposed) return;
				if (disposing) {
					RemoveChild(label);
					label.Dispose();
				}
				disposed = true;
				base.Dispose(disposing);
			}
		}
		
	
}
