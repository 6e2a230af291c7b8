/*
 * Loads an image and keeps two copies of it: `sourceImage`, as loaded or last saved, and the
 * working image shown in `pictureBox`. Each edit (rotate, brightness/contrast, resize, crop,
 * reset) builds a bitmap that replaces the working image through the `WorkingImage` setter. That
 * setter disposes the old bitmap and re-applies the zoom, so `pictureBox` is always
 * `baseWidth`/`baseHeight` scaled by `zoomPercentage`. In Fit mode the percentage comes from the
 * size of `pnlMain`. Crop mode shows a translucent panel over the picture box; mouse handlers move
 * and resize it in picture-box pixels, and applying converts it back to image pixels through the
 * zoom. `changesSaved` tracks unsaved edits so that closing can offer to save.
 */
namespace Branevik.PhotoManager.Forms
{
	public partial class frmImageEditor : System.Windows.Forms.Form
	{
		#region Constructors

		public frmImageEditor()
		{
			// The designer controls must exist before the lines below read the crop panel colour
			// and the picture box size.
			this.InitializeComponent();
			// No edit has been made yet, so closing does not ask to save until an edit clears this
			// flag.
			this.changesSaved = true;
			// Sets the starting zoom that the `FilePath` setter uses, through `WorkingImage` and
			// `ZoomImage`, when it sizes the picture box.
			this.zoomPercentage = 100;
			// Keeps the opaque designer colour before the panel's own background is made
			// translucent, so the paint handler can still draw a solid outline.
			this.cropBoxColor = this.cropBoxPanel.BackColor;
			// Alpha 120 of 255 lets the image show through the crop box.
			this.cropBoxPanel.BackColor = System.Drawing.Color.FromArgb(120, this.cropBoxColor);
			// Starting reference for `pictureBox_SizeChanged`, which scales the crop box by the
			// ratio of the new size to this one.
			this.lastPictureBoxSize = this.pictureBox.Size;
		}

		#endregion //Constructors



		//PRIVATE

		#region Fields

		private const int MIN_CROP_BOX_SIZE = 10;
		/// <summary>
		/// Solid colour for the 1-pixel crop box outline; the panel itself paints the same colour
		/// with alpha 120.
		/// </summary>
		private readonly System.Drawing.Color cropBoxColor;
		private string filePathValue;
		/// <summary>
		/// Image as loaded from `FilePath` or as last saved; Reset copies it back into the working
		/// image, and it is disposed and replaced on each load and save.
		/// </summary>
		private System.Drawing.Image sourceImage;
		/// <summary>
		/// False after any edit; the closing handler asks whether to save only while this is false.
		/// </summary>
		private bool changesSaved;
		/// <summary>
		/// Current display scale in percent; 100 shows one screen pixel per image pixel.
		/// </summary>
		private int zoomPercentage;
		/// <summary>
		/// Unzoomed size of the working image. Each edit that changes the image size sets these
		/// before assigning `WorkingImage`, because the setter zooms from them.
		/// </summary>
		private int baseWidth, baseHeight;
		/// <summary>
		/// Mouse point in crop panel coordinates from the previous drag step; null while no
		/// left-button drag is in progress.
		/// </summary>
		private System.Drawing.Point? lastCropBoxMousePoint;
		/// <summary>
		/// Which edge, corner or centre of the crop box was under the mouse when the left button
		/// went down; it picks the drag behaviour in `cropBoxPanel_MouseMove`.
		/// </summary>
		private CropBoxMousePosition cropBoxMousePosition;
		/// <summary>
		/// Picture box size from the last non-minimized size change, used to scale the crop box
		/// when the zoom changes.
		/// </summary>
		private System.Drawing.Size lastPictureBoxSize;

		#endregion //Fields
		
		
		
		//EVENTS-->

		private void btnSave_Click(object sender, System.EventArgs e)
		{
			// `SaveImage` moves the existing file to the recycle bin, writes the working image as
			// JPEG and makes it the new source image; any failure goes to the shared error
			// handler.
			try { SaveImage(); }
			catch (System.Exception ex) { Branevik.PhotoManager.Forms.ErrorHandlers.HandleException(this, ex); }
		}

		private void btnTurnRight_Click(object sender, System.EventArgs e)
		{
			// Rotation swaps the base width and height, re-zooms and closes crop mode.
			try { this.RotateHelper(clockwise: true); }
			catch (System.Exception ex) { Branevik.PhotoManager.Forms.ErrorHandlers.HandleException(this, ex); }
		}

		private void btnTurnLeft_Click(object sender, System.EventArgs e)
		{
			try { this.RotateHelper(clockwise: false); }
			catch (System.Exception ex) { Branevik.PhotoManager.Forms.ErrorHandlers.HandleException(this, ex); }
		}
		
		/// <summary>
		/// Opens the brightness/contrast dialog and shows each setting live. OK keeps the result,
		/// and any other result restores the image as it was before the dialog.
		/// </summary>
		private void btnBrightnessContrast_Click(object sender, System.EventArgs e)
		{
			try
			{
				// While the dialog is open, every change is applied to the unchanged copy below,
				// so successive adjustments do not compound.
				using (var dlg = new Branevik.PhotoManager.Forms.frmBrightnessContrastDialog())
				{
					// Independent snapshot of the working image. The `WorkingImage` setter
					// disposes the current bitmap on each preview, so the snapshot must be a
					// separate copy.
					var originalImage = new System.Drawing.Bitmap(this.WorkingImage);
					try
					{
						dlg.ValueChanged += (sender2, e2) =>
						{
							try
							{
								// Each setting is divided by 100; a value of 20 adds 0.2 to each
								// colour channel on the 0–1 scale used by the colour matrix.
								var brightnessShift = (dlg.Brightness / 100.0f);
								// Contrast becomes a multiplier around 1, so 50 gives 1.5, 0 gives
								// 1 (unchanged) and -100 gives 0.
								var contrastScale = ((dlg.Contrast / 100.0f) + 1f);
								// In a GDI+ colour matrix the first three diagonal entries scale
								// R, G and B, and the fifth row adds a constant. With shift 0.2
								// and scale 1.5, a channel value of 0.4 becomes 0.4 × 1.5 + 0.2 =
								// 0.8. Alpha passes through unchanged.
								var transformationMatrix = new float[][]
								{
									new float[] { contrastScale, 0f, 0f, 0f, 0f },
									new float[] { 0f, contrastScale, 0f, 0f, 0f },
									new float[] { 0f, 0f, contrastScale, 0f, 0f },
									new float[] { 0f, 0f, 0f, 1f, 0f },
									new float[] { brightnessShift, brightnessShift, brightnessShift, 0f, 1f }
								};
								using (var attributes = new System.Drawing.Imaging.ImageAttributes())
								{
									var colorMatrix = new System.Drawing.Imaging.ColorMatrix(transformationMatrix);
									attributes.SetColorMatrix(colorMatrix, System.Drawing.Imaging.ColorMatrixFlag.Default, System.Drawing.Imaging.ColorAdjustType.Bitmap);

									var imageWidth = originalImage.Width;
									var imageHeight = originalImage.Height;
									// The new bitmap becomes the working image on success, and
									// only this catch disposes it, so that no half-drawn bitmap is
									// left behind.
									var adjustedImage = new System.Drawing.Bitmap(imageWidth, imageHeight);
									try
									{
										using (var graphics = System.Drawing.Graphics.FromImage(adjustedImage))
										{
											var imageRectangle = new System.Drawing.Rectangle(0, 0, imageWidth, imageHeight);
											// Draws the whole snapshot pixel for pixel through the
											// colour matrix into the same-sized bitmap.
											graphics.DrawImage(originalImage, imageRectangle, 0, 0, imageWidth, imageHeight, System.Drawing.GraphicsUnit.Pixel, attributes);
										}

										// The setter disposes the previous preview, or the
										// pre-dialog image on the first change, and keeps the
										// current zoom.
										this.WorkingImage = adjustedImage;
										this.changesSaved = false;
									}
									catch (System.Exception)
									{
										adjustedImage.Dispose();
										throw;
									}
								}
							}
							catch (System.Exception ex2) { Branevik.PhotoManager.Forms.ErrorHandlers.HandleException(this, ex2); }
						};

						// On OK the snapshot is no longer needed; otherwise it becomes the working
						// image again, and the setter disposes the last preview.
						if (dlg.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
							originalImage.Dispose();
						else
							this.WorkingImage = originalImage;
					}
					catch (System.Exception)
					{
						// Disposes the snapshot only on failure, because on the normal paths it is
						// either disposed above or owned by the picture box.
						originalImage.Dispose();
						throw;
					}
				}
			}
			catch (System.Exception ex) { Branevik.PhotoManager.Forms.ErrorHandlers.HandleException(this, ex); }
		}

		/// <summary>
		/// Scales the whole working image to the width and height returned by the resize dialog;
		/// the dialog starts from the current pixel size.
		/// </summary>
		private void btnResize_Click(object sender, System.EventArgs e)
		{
			try
			{
				int imageWidth = this.WorkingImage.Width;
				int imageHeight = this.WorkingImage.Height;
				using (var dlg = new Branevik.PhotoManager.Forms.frmResize(imageWidth, imageHeight))
				{
					if (dlg.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
					{
						int newWidth = dlg.ImageWidth;
						int newHeight = dlg.ImageHeight;
						var imageBmp = new System.Drawing.Bitmap(newWidth, newHeight);
						try
						{
							using (var graphics = System.Drawing.Graphics.FromImage(imageBmp))
								graphics.DrawImage(this.WorkingImage, 0, 0, newWidth, newHeight);

							// The base size is set before assigning `WorkingImage` because that
							// setter calls `ZoomImage`, which sizes the picture box from these
							// fields.
							this.baseWidth = newWidth;
							this.baseHeight = newHeight;
							this.WorkingImage = imageBmp;
							// Refits the display in Fit mode; with a fixed zoom this does nothing,
							// and the setter has already applied the current percentage.
							this.DoStretchToFit();
							this.changesSaved = false;
						}
						catch (System.Exception)
						{
							imageBmp.Dispose();
							throw;
						}
					}
				}
			}
			catch (System.Exception ex) { Branevik.PhotoManager.Forms.ErrorHandlers.HandleException(this, ex); }
		}

		private void btn10percent_Click(object sender, System.EventArgs e)
		{
			try
			{
				// `ZoomImage` resizes the picture box from the base size; `SizeMode` Zoom then
				// scales the image inside it. Unchecking Fit through `CheckZoomMenuItem` turns on
				// scrolling in `pnlMain`.
				this.ZoomImage(percentage: 10);
				CheckZoomMenuItem(btn10percent);
			}
			catch (System.Exception ex) { Branevik.PhotoManager.Forms.ErrorHandlers.HandleException(this, ex); }
		}

		private void btn25percent_Click(object sender, System.EventArgs e)
		{
			try
			{
				this.ZoomImage(percentage: 25);
				CheckZoomMenuItem(btn25percent);
			}
			catch (System.Exception ex) { Branevik.PhotoManager.Forms.ErrorHandlers.HandleException(this, ex); }
		}

		private void btn50percent_Click(object sender, System.EventArgs e)
		{
			try
			{
				this.ZoomImage(percentage: 50);
				CheckZoomMenuItem(btn50percent);
			}
			catch (System.Exception ex) { Branevik.PhotoManager.Forms.ErrorHandlers.HandleException(this, ex); }
		}

		private void btn100percent_Click(object sender, System.EventArgs e)
		{
			try
			{
				this.ZoomImage(percentage: 100);
				CheckZoomMenuItem(btn100percent);
			}
			catch (System.Exception ex) { Branevik.PhotoManager.Forms.ErrorHandlers.HandleException(this, ex); }
		}

		private void btn200percent_Click(object sender, System.EventArgs e)
		{
			try
			{
				this.ZoomImage(percentage: 200);
				CheckZoomMenuItem(btn200percent);
			}
			catch (System.Exception ex) { Branevik.PhotoManager.Forms.ErrorHandlers.HandleException(this, ex); }
		}

		private void btn400percent_Click(object sender, System.EventArgs e)
		{
			try
			{
				this.ZoomImage(percentage: 400);
				CheckZoomMenuItem(btn400percent);
			}
			catch (System.Exception ex) { Branevik.PhotoManager.Forms.ErrorHandlers.HandleException(this, ex); }
		}
		
		/// <summary>
		/// The menu item is checked first because `DoStretchToFit` does nothing unless Fit is
		/// checked.
		/// </summary>
		private void btnStretchToFit_Click(object sender, System.EventArgs e)
		{
			try
			{
				CheckZoomMenuItem(btnStretchToFit);
				DoStretchToFit();
			}
			catch (System.Exception ex) { Branevik.PhotoManager.Forms.ErrorHandlers.HandleException(this, ex); }
		}

		private void btnCustomZoom_Click(object sender, System.EventArgs e)
		{
			try
			{
				// The dialog starts at the current percentage, which may have come from Fit mode.
				using (var dlg = new frmCustomZoomScale())
				{
					dlg.ZoomLevel = this.zoomPercentage;
					if (dlg.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
					{
						this.ZoomImage(dlg.ZoomLevel);
						// Marks Custom so that later resizes of the window do not refit the image.
						CheckZoomMenuItem(btnCustomZoom);
					}
				}
			}
			catch (System.Exception ex) { Branevik.PhotoManager.Forms.ErrorHandlers.HandleException(this, ex); }
		}

		private void btnCrop_Click(object sender, System.EventArgs e)
		{
			try
			{
				// Uses the same minimum as the crop box itself, because `cropBoxPanel_SizeChanged`
				// would close crop mode at once if the first box were smaller.
				var tooSmall = (
					this.pictureBox.Width < MIN_CROP_BOX_SIZE ||
					this.pictureBox.Height < MIN_CROP_BOX_SIZE
				);
				if (tooSmall)
					Branevik.Lib.Util.GuiUtility.ShowInfoDialog(this, "The image is too small to support cropping.");
				else
					this.CroppingEnabled = true;
			}
			catch (System.Exception ex) { Branevik.PhotoManager.Forms.ErrorHandlers.HandleException(this, ex); }
		}

		private void btnApplyCropChanges_Click(object sender, System.EventArgs e)
		{
			try
			{
				// The crop box position and size are in picture-box pixels and may reach past the
				// picture edges after a drag, so they are clipped first.
				var cropBoxLocation = this.cropBoxPanel.Location;
				var cropBoxX = (double)(cropBoxLocation.X);
				var cropBoxY = (double)(cropBoxLocation.Y);
				var cropBoxWidth = (double)(this.cropBoxPanel.Width);
				var cropBoxHeight = (double)(this.cropBoxPanel.Height);
				var pictureBoxWidth = this.pictureBox.Width;
				var pictureBoxHeight = this.pictureBox.Height;

				// A box at x = -20 with width 100 becomes x = 0 with width 80; the part left of
				// the image is dropped.
				if (cropBoxX < 0)
				{
					cropBoxWidth += cropBoxX;
					cropBoxX = 0;
				}
				if (cropBoxY < 0)
				{
					cropBoxHeight += cropBoxY;
					cropBoxY = 0;
				}

				// With a picture width of 300, a box at x = 250 and width 80 ends at 330, so its
				// width becomes 50.
				var newCropBoxRight = cropBoxX + cropBoxWidth;
				if (newCropBoxRight > pictureBoxWidth)
				{
					var rightOffScreen = newCropBoxRight - pictureBoxWidth;
					cropBoxWidth -= rightOffScreen;
				}

				var newCropBoxBottom = cropBoxY + cropBoxHeight;
				if (newCropBoxBottom > pictureBoxHeight)
				{
					var bottomOffScreen = newCropBoxBottom - pictureBoxHeight;
					cropBoxHeight -= bottomOffScreen;
				}

				// Converts display pixels back to image pixels. At 50% zoom, a box at (40, 20) of
				// size 100 × 60 becomes (80, 40) of size 200 × 120.
				int x = (int)System.Math.Round(cropBoxX / this.zoomPercentage * 100.0);
				int y = (int)System.Math.Round(cropBoxY / this.zoomPercentage * 100.0);
				int width = (int)System.Math.Round(cropBoxWidth / this.zoomPercentage * 100.0);
				int height = (int)System.Math.Round(cropBoxHeight / this.zoomPercentage * 100.0);

				// The rectangle named `destination` goes to the source argument of `DrawImage`,
				// and `source` to the target. The region at (`x`, `y`) of the working image is
				// therefore copied into the top-left of the new bitmap.
				var source = new System.Drawing.Rectangle(0, 0, width, height);
				var destination = new System.Drawing.Rectangle(x, y, width, height);
				var croppedImage = new System.Drawing.Bitmap(width, height);
				try
				{
					using (var graphics = System.Drawing.Graphics.FromImage(croppedImage))
						graphics.DrawImage(this.WorkingImage, source, destination, System.Drawing.GraphicsUnit.Pixel);

					// The base size is updated before `WorkingImage` is assigned, so the setter's
					// re-zoom shows the cropped size.
					this.baseWidth = width;
					this.baseHeight = height;
					this.WorkingImage = croppedImage;
					// Closes crop mode before refitting, so `pictureBox_SizeChanged` does not
					// rescale a box that is no longer used.
					this.CroppingEnabled = false;
					this.DoStretchToFit();
					this.changesSaved = false;
				}
				catch (System.Exception)
				{
					croppedImage.Dispose();
					throw;
				}
			}
			catch (System.Exception ex) { Branevik.PhotoManager.Forms.ErrorHandlers.HandleException(this, ex); }
		}

		private void btnCancelCrop_Click(object sender, System.EventArgs e)
		{
			try { this.CroppingEnabled = false; }
			catch (System.Exception ex) { Branevik.PhotoManager.Forms.ErrorHandlers.HandleException(this, ex); }
		}

		private void btnZoom_Click(object sender, System.EventArgs e)
		{
			// Clicking the main part of the split button also opens its menu, the same as clicking
			// the arrow.
			try { this.btnZoom.ShowDropDown(); }
			catch (System.Exception ex) { Branevik.PhotoManager.Forms.ErrorHandlers.HandleException(this, ex); }
		}

		/// <summary>
		/// Restores the loaded or last-saved image. The base size is taken from the source before
		/// assigning the copy, for the same reason as in resize and crop.
		/// </summary>
		private void btnReset_Click(object sender, System.EventArgs e)
		{
			try
			{
				this.baseWidth = this.sourceImage.Width;
				this.baseHeight = this.sourceImage.Height;
				this.WorkingImage = new System.Drawing.Bitmap(this.sourceImage);
				// The working image may now differ from what was last written, so closing will ask
				// to save.
				this.changesSaved = false;
				this.CroppingEnabled = false;
				this.DoStretchToFit();
			}
			catch (System.Exception ex) { Branevik.PhotoManager.Forms.ErrorHandlers.HandleException(this, ex); }
		}

		private void cropBoxPanel_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			try
			{
				// A 1-pixel GDI+ rectangle covers width + 1 pixels, so one is subtracted to keep
				// the right and bottom lines inside the panel.
				var panelWidth = this.cropBoxPanel.Width - 1;
				var panelHeight = this.cropBoxPanel.Height - 1;
				var rectangle = new System.Drawing.Rectangle(0, 0, panelWidth, panelHeight);
				using (var brush = new System.Drawing.SolidBrush(this.cropBoxColor))
				{
					using (var pen = new System.Drawing.Pen(brush, 1f))
					{
						e.Graphics.DrawRectangle(pen, rectangle);
					}
				}
			}
			catch (System.Exception ex) { Branevik.PhotoManager.Forms.ErrorHandlers.HandleException(this, ex); }
		}

		private void cropBoxPanel_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			try
			{
				// Records the grab region on each left press. The drag step in `MouseMove` reads
				// it until the next press.
				if (e.Button == System.Windows.Forms.MouseButtons.Left)
				{
					this.cropBoxMousePosition = GetCropBoxMousePosition(e.Location);
				}
			}
			catch (System.Exception ex) { Branevik.PhotoManager.Forms.ErrorHandlers.HandleException(this, ex); }
		}

		private void cropBoxPanel_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			try
			{
				// `e.Location` is relative to the crop panel, which moves during a drag, so deltas
				// are taken against a stored point that is reset to the dragged edge after each
				// step.
				var newMousePoint = e.Location;
				var newMouseX = newMousePoint.X;
				var newMouseY = newMousePoint.Y;

				if (e.Button == System.Windows.Forms.MouseButtons.Left)
				{
					// The first move with the button down only records the point (the `else`
					// below), so the box does not jump.
					if (this.lastCropBoxMousePoint.HasValue)
					{
						// Goes through screen coordinates to get the mouse position relative to
						// the picture box; a move outside the picture is ignored and the stored
						// point is kept.
						var newParentMousePoint = this.cropBoxPanel.PointToScreen(newMousePoint);
						var newPictureBoxPoint = this.pictureBox.PointToClient(newParentMousePoint);

						var isMouseOffScreen = (
							newPictureBoxPoint.X < 0 || newPictureBoxPoint.X > this.pictureBox.Width ||
							newPictureBoxPoint.Y < 0 || newPictureBoxPoint.Y > this.pictureBox.Height
						);
						if (!isMouseOffScreen)
						{
							var lastMousePoint = this.lastCropBoxMousePoint.Value;
							var lastMouseX = lastMousePoint.X;
							var lastMouseY = lastMousePoint.Y;

							var xDifference = (newMouseX - lastMouseX);
							var yDifference = (newMouseY - lastMouseY);

							var oldPanelLocation = this.cropBoxPanel.Location;
							var oldPanelLeft = oldPanelLocation.X;
							var oldPanelTop = oldPanelLocation.Y;
							var oldPanelWidth = this.cropBoxPanel.Width;
							var oldPanelHeight = this.cropBoxPanel.Height;

							int newPanelLeft, newPanelTop, newPanelWidth, newPanelHeight;
							int newLastMouseX, newLastMouseY;
							// In each branch a moved left or top edge shifts the location and
							// shrinks the size by the same delta, and a moved right or bottom edge
							// only grows the size.
							if (this.cropBoxMousePosition == CropBoxMousePosition.TopLeft)
							{
								newPanelLeft = oldPanelLeft + xDifference;
								newPanelTop = oldPanelTop + yDifference;
								newPanelWidth = oldPanelWidth - xDifference;
								newPanelHeight = oldPanelHeight - yDifference;
								// After a top-left drag the mouse sits on the panel's new top-left
								// corner, so the next delta is measured from (0, 0).
								newLastMouseX = 0;
								newLastMouseY = 0;
							}

							else if (this.cropBoxMousePosition == CropBoxMousePosition.TopRight)
							{
								newPanelLeft = oldPanelLeft;
								newPanelTop = oldPanelTop + yDifference;
								newPanelWidth = oldPanelWidth + xDifference;
								newPanelHeight = oldPanelHeight - yDifference;
								// The right edge of the box is now at `newPanelWidth` in panel
								// coordinates, so the next x delta is measured from there.
								newLastMouseX = newPanelWidth;
								newLastMouseY = 0;
							}

							else if (this.cropBoxMousePosition == CropBoxMousePosition.BottomRight)
							{
								newPanelLeft = oldPanelLeft;
								newPanelTop = oldPanelTop;
								newPanelWidth = oldPanelWidth + xDifference;
								newPanelHeight = oldPanelHeight + yDifference;
								// From box 100 × 100 with a stored point of (95, 95), a move to
								// (105, 98) gives deltas 10 and 3, a box of 110 × 103, and a new
								// stored point of (110, 103).
								newLastMouseX = newPanelWidth;
								newLastMouseY = newPanelHeight;
							}

							else if (this.cropBoxMousePosition == CropBoxMousePosition.BottomLeft)
							{
								newPanelLeft = oldPanelLeft + xDifference;
								newPanelTop = oldPanelTop;
								newPanelWidth = oldPanelWidth - xDifference;
								newPanelHeight = oldPanelHeight + yDifference;
								newLastMouseX = 0;
								newLastMouseY = newPanelHeight;
							}

							else if (this.cropBoxMousePosition == CropBoxMousePosition.Top)
							{
								newPanelLeft = oldPanelLeft;
								newPanelTop = oldPanelTop + yDifference;
								newPanelWidth = oldPanelWidth;
								newPanelHeight = oldPanelHeight - yDifference;
								newLastMouseX = newMouseX;
								newLastMouseY = 0;
							}

							else if (this.cropBoxMousePosition == CropBoxMousePosition.Right)
							{
								newPanelLeft = oldPanelLeft;
								newPanelTop = oldPanelTop;
								newPanelWidth = oldPanelWidth + xDifference;
								newPanelHeight = oldPanelHeight;
								newLastMouseX = newPanelWidth;
								newLastMouseY = newMouseY;
							}

							else if (this.cropBoxMousePosition == CropBoxMousePosition.Bottom)
							{
								newPanelLeft = oldPanelLeft;
								newPanelTop = oldPanelTop;
								newPanelWidth = oldPanelWidth;
								newPanelHeight = oldPanelHeight + yDifference;
								newLastMouseX = newMouseX;
								newLastMouseY = newPanelHeight;
							}

							else if (this.cropBoxMousePosition == CropBoxMousePosition.Left)
							{
								newPanelLeft = oldPanelLeft + xDifference;
								newPanelTop = oldPanelTop;
								newPanelWidth = oldPanelWidth - xDifference;
								newPanelHeight = oldPanelHeight;
								newLastMouseX = 0;
								newLastMouseY = newMouseY;
							}

							else
							{
								// Moving the whole box keeps the mouse at the same point relative
								// to the panel, so the stored point stays as it was.
								newPanelLeft = oldPanelLeft + xDifference;
								newPanelTop = oldPanelTop + yDifference;
								newPanelWidth = oldPanelWidth;
								newPanelHeight = oldPanelHeight;
								newLastMouseX = lastMouseX;
								newLastMouseY = lastMouseY;
							}

							// The box is not allowed below MIN_CROP_BOX_SIZE. Positions and the
							// stored mouse point are changed only on the side that was moving; a
							// moving left or top edge stops where the opposite edge stays put.
							if (newPanelWidth < MIN_CROP_BOX_SIZE)
							{
								// A left drag from left 50, width 20, with delta 15 gives width 5.
								// Clamped to 10, the difference is -10, so the left edge becomes
								// 60 and the right edge stays at 70.
								newPanelWidth = MIN_CROP_BOX_SIZE;
								var widthDifference = (newPanelWidth - oldPanelWidth);
								if (newPanelLeft != oldPanelLeft)
									newPanelLeft = oldPanelLeft - widthDifference;
								if (newLastMouseX != lastMouseX)
									newLastMouseX = lastMouseX + widthDifference;
							}

							if (newPanelHeight < MIN_CROP_BOX_SIZE)
							{
								newPanelHeight = MIN_CROP_BOX_SIZE;
								var heightDifference = (newPanelHeight - oldPanelHeight);
								if (newPanelTop != oldPanelTop)
									newPanelTop = oldPanelTop - heightDifference;
								if (newLastMouseY != lastMouseY)
									newLastMouseY = lastMouseY + heightDifference;
							}

							this.cropBoxPanel.Location = new System.Drawing.Point(newPanelLeft, newPanelTop);
							this.cropBoxPanel.Size = new System.Drawing.Size(newPanelWidth, newPanelHeight);
							this.lastCropBoxMousePoint = new System.Drawing.Point(newLastMouseX, newLastMouseY);

							var oldRectangle = new System.Drawing.Rectangle(
								oldPanelLeft, oldPanelTop, oldPanelWidth, oldPanelHeight);
							var newRectangle = new System.Drawing.Rectangle(
								newPanelLeft, newPanelTop, newPanelWidth, newPanelHeight);
							// Both the old and the new areas of the picture box are repainted, so
							// no trace of the old translucent box is left.
							this.pictureBox.Invalidate(oldRectangle);
							this.pictureBox.Invalidate(newRectangle);

							// Forces an immediate repaint so the box follows the mouse without
							// waiting for queued paint messages.
							this.pictureBox.Update();
							this.cropBoxPanel.Update();
						}
					}

					else
					{
						this.lastCropBoxMousePoint = newMousePoint;
					}
				}

				else
				{
					// Any move without the left button ends the drag; the cursor then shows which
					// edge, corner or centre a press would grab.
					this.lastCropBoxMousePoint = null;
					var newPosition = GetCropBoxMousePosition(newMousePoint);

					if (newPosition == CropBoxMousePosition.TopLeft)
						this.cropBoxPanel.Cursor = System.Windows.Forms.Cursors.SizeNWSE;
					else if (newPosition == CropBoxMousePosition.TopRight)
						this.cropBoxPanel.Cursor = System.Windows.Forms.Cursors.SizeNESW;
					else if (newPosition == CropBoxMousePosition.BottomRight)
						this.cropBoxPanel.Cursor = System.Windows.Forms.Cursors.SizeNWSE;
					else if (newPosition == CropBoxMousePosition.BottomLeft)
						this.cropBoxPanel.Cursor = System.Windows.Forms.Cursors.SizeNESW;
					else if (newPosition == CropBoxMousePosition.Top)
						this.cropBoxPanel.Cursor = System.Windows.Forms.Cursors.SizeNS;
					else if (newPosition == CropBoxMousePosition.Right)
						this.cropBoxPanel.Cursor = System.Windows.Forms.Cursors.SizeWE;
					else if (newPosition == CropBoxMousePosition.Bottom)
						this.cropBoxPanel.Cursor = System.Windows.Forms.Cursors.SizeNS;
					else if (newPosition == CropBoxMousePosition.Left)
						this.cropBoxPanel.Cursor = System.Windows.Forms.Cursors.SizeWE;
					else
						this.cropBoxPanel.Cursor = System.Windows.Forms.Cursors.SizeAll;
				}
			}
			catch (System.Exception ex) { Branevik.PhotoManager.Forms.ErrorHandlers.HandleException(this, ex); }
		}

		/// <summary>
		/// Leaves crop mode when the box falls below the minimum, for example after the picture box
		/// shrinks at a lower zoom.
		/// </summary>
		private void cropBoxPanel_SizeChanged(object sender, System.EventArgs e)
		{
			try
			{
				var cropBoxWidth = this.cropBoxPanel.Width;
				var cropBoxHeight = this.cropBoxPanel.Height;
				var tooSmall = (
					cropBoxWidth < MIN_CROP_BOX_SIZE ||
					cropBoxHeight < MIN_CROP_BOX_SIZE
				);
				if (tooSmall)
					this.CroppingEnabled = false;
			}
			catch (System.Exception ex) { Branevik.PhotoManager.Forms.ErrorHandlers.HandleException(this, ex); }
		}

		private void pictureBox_SizeChanged(object sender, System.EventArgs e)
		{
			try
			{
				// While minimized the client area collapses, so this size is neither used to scale
				// the box nor stored.
				var minimized = (this.WindowState == System.Windows.Forms.FormWindowState.Minimized);
				if (!minimized)
				{
					var currentSize = this.pictureBox.Size;
					var newWidth = (double)(currentSize.Width);
					var newHeight = (double)(currentSize.Height);

					if (this.CroppingEnabled)
					{
						// Keeps the crop box over the same part of the image when the zoom
						// changes. A width going from 200 to 400 moves a box at x = 30, width 50,
						// to x = 60, width 100.
						var oldSize = this.lastPictureBoxSize;
						var oldWidth = (double)(oldSize.Width);
						var oldHeight = (double)(oldSize.Height);
						var widthRatio = newWidth / oldWidth;
						var heightRatio = newHeight / oldHeight;

						var panelLocation = this.cropBoxPanel.Location;
						int x = (int)System.Math.Round(panelLocation.X * widthRatio);
						int y = (int)System.Math.Round(panelLocation.Y * heightRatio);
						int width = (int)System.Math.Round(this.cropBoxPanel.Width * widthRatio);
						int height = (int)System.Math.Round(this.cropBoxPanel.Height * heightRatio);
						this.cropBoxPanel.Location = new System.Drawing.Point(x, y);
						this.cropBoxPanel.Width = width;
						this.cropBoxPanel.Height = height;
					}

					// Stored even when not cropping, so the next scale is measured from the actual
					// current size.
					this.lastPictureBoxSize = currentSize;
				}
			}
			catch (System.Exception ex) { Branevik.PhotoManager.Forms.ErrorHandlers.HandleException(this, ex); }
		}

		private void pnlMain_SizeChanged(object sender, System.EventArgs e)
		{
			// Refits the image when the window or panel is resized, but only while Fit is checked.
			try { this.DoStretchToFit(); }
			catch (System.Exception ex) { Branevik.PhotoManager.Forms.ErrorHandlers.HandleException(this, ex); }
		}
		
		private void frmImageEditor_Load(object sender, System.EventArgs e)
		{
			// Fits once the form is laid out and `pnlMain` has its final size.
			try { this.DoStretchToFit(); }
			catch (System.Exception ex) { Branevik.PhotoManager.Forms.ErrorHandlers.HandleException(this, ex); }
		}

		private void btnStretchToFit_CheckedChanged(object sender, System.EventArgs e)
		{
			try
			{
				// In Fit mode the image always fits the panel, so scrollbars are needed only at a
				// fixed zoom.
				this.pnlMain.AutoScroll = !this.btnStretchToFit.Checked;
			}
			catch (System.Exception ex) { Branevik.PhotoManager.Forms.ErrorHandlers.HandleException(this, ex); }
		}
		
		/// <summary>
		/// Wired to the form and to the crop panel. Return applies the crop and Escape cancels it,
		/// both only while crop mode is on.
		/// </summary>
		private void control_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			try
			{
				if (this.CroppingEnabled)
				{
					var keyCode = e.KeyCode;
					if (keyCode == System.Windows.Forms.Keys.Return)
					{
						this.btnApplyCropChanges.PerformClick();
					}
					else if (keyCode == System.Windows.Forms.Keys.Escape)
					{
						this.btnCancelCrop.PerformClick();
					}
				}
			}
			catch (System.Exception ex) { Branevik.PhotoManager.Forms.ErrorHandlers.HandleException(this, ex); }
		}

		private void frmImageEditor_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
		{
			try
			{
				// Default result when nothing is saved; it becomes Yes only after a successful
				// save.
				this.DialogResult = System.Windows.Forms.DialogResult.No;
				if (!this.changesSaved)
				{
					var dr = System.Windows.Forms.MessageBox.Show(this, "Do you want to save changes?", "Question",
						System.Windows.Forms.MessageBoxButtons.YesNoCancel, System.Windows.Forms.MessageBoxIcon.Question);

					if (dr == System.Windows.Forms.DialogResult.Yes)
					{
						// If saving throws, the handler reports it and the editor stays open with
						// the edits still there.
						e.Cancel = true;
						SaveImage();
						e.Cancel = false;
						this.DialogResult = System.Windows.Forms.DialogResult.Yes;
					}
					else if (dr == System.Windows.Forms.DialogResult.Cancel)
					{
						// Keeps the editor open with its edits.
						e.Cancel = true;
					}
					else
					{
						this.DialogResult = System.Windows.Forms.DialogResult.No;
					}
				}
			}
			catch (System.Exception ex) { Branevik.PhotoManager.Forms.ErrorHandlers.HandleException(this, ex); }
		}

		//<--EVENTS

		#region IDispose

		protected override void Dispose(bool disposing)
		{
			// The working image is owned by the picture box, and the source image by the form;
			// both are freed here along with the designer components.
			if (disposing)
			{
				if (this.components != null) this.components.Dispose();
				if (this.sourceImage != null) this.sourceImage.Dispose();
				if (this.pictureBox.Image != null) this.pictureBox.Image.Dispose();
			}
			base.Dispose(disposing);
		}

		#endregion //IDispose
	}
}
