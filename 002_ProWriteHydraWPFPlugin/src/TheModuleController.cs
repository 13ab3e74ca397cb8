/*
 * Hydra module controller for this assembly; its constructor builds two image lists and hands them
 * to the base class as SmallImages and LargeImages.
 */
using RemObjects.Hydra;

namespace ProWriteHydraWPFPlugin
{
    [ModuleController]
	public class TheModuleController : ModuleController
	{
        public TheModuleController()
		{
			//
			// Required for Windows.Forms Class Composition Designer support
			//
			this.InitializeComponent();
		}

        #region " Auto Generated Code "

        private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ImageList smallImages;
		private System.Windows.Forms.ImageList largeImages;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code
        private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
		    this.smallImages = new System.Windows.Forms.ImageList(this.components);
		    this.largeImages = new System.Windows.Forms.ImageList(this.components);
			//
			// smallImages
			//
			this.smallImages.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
			this.smallImages.ImageSize = new System.Drawing.Size(16, 16);
			this.smallImages.TransparentColor = System.Drawing.Color.Transparent;
			//
			// largeImages
			//
			this.largeImages.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
			this.largeImages.ImageSize = new System.Drawing.Size(16, 16);
			this.largeImages.TransparentColor = System.Drawing.Color.Transparent;
			
			//
			// ModuleController
			//
			this.LargeImages = this.largeImages;
			this.SmallImages = this.smallImages;
		}
        #endregion

        #endregion
    }
}
