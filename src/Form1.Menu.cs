/*
 * Runs the menu and navigation commands of the main viewer form. Next and Previous step
 * `array_position` through `files`, either one image at a time or, in manga and comic mode, as two
 * pages joined by ImageManipulation.manga_join. After each forward step a background thread
 * (workNext or workNextComicManga) builds the following image into nextFile and then sets
 * workerNextComplete; the next forward press uses that image only if the flag is set, nextFile is
 * not null and `back` is false. Other handlers switch view-size modes, start slideshows, apply
 * effects, show EXIF tags, save, delete or set the wallpaper.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using ExifLib;
using Ini;
using System.Diagnostics;
using bambit.forms.controls;
using System.Threading;
using System.IO;
using SharpCompress.Archives;
using SharpCompress.Common;
using GDIPlusX.GDIPlus11.Effects;

namespace pViewer
{
	public partial class Form1 : Form
	{
		void nextToolStripMenuItem1_Click(object sender, EventArgs e)
		{
			if(pictureBox1.Image != null)
			{
				try
				{
					// The shown image is disposed before any new one is assigned, so every branch
					// below must put a fresh image into the box.
					pictureBox1.Image.Dispose();
					GC.Collect();
					if(files.Count > 0)
					{
						if(manga || comic)
						{
							// On the last file of an archive in manga or comic mode, when more
							// archives follow the current one, the next archive is opened instead
							// of wrapping to the first page.
							if(array_position >= files.Count - 1 && zip && archiveFiles.Count > 1 && archive_array_position < archiveFiles.Count - 1)
							{
								// The folder being removed is the one extracted for the archive
								// being left, named from the temp path, the archive name without
								// extension, and seed.
								if(Directory.Exists(tempPath + Path.DirectorySeparatorChar + Path.GetFileNameWithoutExtension(zipfile) + seed))
								{
									imageDispose();
									Directory.Delete(tempPath + Path.DirectorySeparatorChar + Path.GetFileNameWithoutExtension(zipfile) + seed,true);
								}
								
								archive_array_position++;
								zipfile = archiveFiles[archive_array_position];
								// The method returns after starting the prefetch, so on this path
								// back and next keep their old values.
								openZip(zipfile);
								Thread prefetch = new Thread(workNextComicManga);
								prefetch.Start();
								return;
							}
							else if (array_position >= files.Count - 1)
							{
								array_position = -1;
							}
						}
						else if(array_position >= files.Count - 1)
						{
							array_position = -1;
						}
						// After the resets above the index is at most Count - 1, so the modulo
						// only guards the lookup. slide is used only by the single-image branch.
						string slide = files[++array_position % files.Count];
						if(manga)
						{
							if(workerNextComplete && !back && nextFile != null)
							{
								pictureBox1.Image = nextFile;
								if(array_position < files.Count - 1)
								{
									array_position++;
								}
								else
								{
									array_position = 0;
								}
							}
							else
							{
								// Manga order passes the later file first, so the pages read right
								// to left. Comic mode below passes the earlier file first.
								if(array_position < files.Count - 1)
								{
									pictureBox1.Image = ImageManipulation.manga_join(files[array_position + 1],files[array_position]);
									array_position++;
								}
								else
								{
									// On the last file the spread pairs the last page with the
									// first one. Its position is Count, which Previous and the
									// titles read modulo Count.
									pictureBox1.Image = ImageManipulation.manga_join(files[files.Count - 1],files[0]);
									array_position = files.Count;
								}
							}
							// Cleared before the worker starts, so a quick next press does not
							// take the spread just shown again.
							workerNextComplete = false;
							Thread prefetch = new Thread(workNextComicManga);
							prefetch.Start();
							// The title uses the position modulo Count, so the wrap spread at
							// position Count shows as file 1 of Count.
							this.Text = "pViewer " + VER + " [Manga Mode] [" + files[array_position % files.Count] + "] [" + (array_position % files.Count + 1) + "/" + files.Count + "]";
							pictureBox1ResizeAll();
						}
						else if(comic)
						{
							if(workerNextComplete && !back && nextFile != null)
							{
								if(array_position < files.Count - 1)
								{
									array_position++;
								}
								else
								{
									array_position = 0;
								}
								pictureBox1.Image = nextFile;
							}
							else
							{
								if(array_position < files.Count - 1)
								{
									pictureBox1.Image = ImageManipulation.manga_join(files[array_position],files[array_position + 1]);
									array_position++;
								}
								else
								{
									pictureBox1.Image = ImageManipulation.manga_join(files[files.Count - 1],files[0]);
									array_position = files.Count;
								}
							}
							workerNextComplete = false;
							Thread prefetch = new Thread(workNextComicManga);
							prefetch.Start();
							this.Text = "pViewer " + VER + " [Comic Mode] [" + files[array_position % files.Count] + "] [" + (array_position % files.Count + 1) + "/" + files.Count + "]";
							pictureBox1ResizeAll();
						}
						else
						{
							// Single-image mode. The prefetched bitmap is cloned rather than
							// handed over, because workNext later disposes nextFile and replaces
							// it.
							if(workerNextComplete && !back && nextFile != null)
							{
								lock(pictureBox1.Image) lock(nextFile)
								{
									pictureBox1.Image = (Bitmap)nextFile.Clone();
									pictureBox1ResizeAll();
								}
								fileOpen = files[array_position];
							}
							else
							{
								open(slide);
							}
							workerNextComplete = false;
							// The worker prefetches the file after the new position, wrapping to
							// the first file at the end of the list.
							Thread prefetch = new Thread(workNext);
							prefetch.Start();
							lock(pictureBox1.Image)
							{
								// In single-image mode the position stays within 0..Count-1, so it
								// is shown plus one, with no modulo.
								this.Text = "pViewer " + VER + " [" + fileOpen + "] [" + pictureBox1.Image.Width.ToString() + "*" + pictureBox1.Image.Height.ToString() + "] [" + (array_position + 1) + "/" + files.Count + "]";
							}
						}
						// The next move reads back to see whether this one was forward, and so
						// whether the prefetched image follows it.
						back = false;
						next = true;
					}
				}
				catch(Exception ex)
				{
					// Any failure shows the full exception text, including its stack trace.
					MessageBox.Show(ex.ToString());
				}
			}
		}
		/// <summary>
		/// Background prefetch for single-image mode. It loads the file after the current position
		/// into nextFile and sets workerNextComplete only if the viewer has not moved in the
		/// meantime.
		/// </summary>
		private void workNext()
		{
			try
			{
				workerNextComplete = false;
				// The position this prefetch is for; once the viewer has moved on, its image is stale.
				int position = array_position;
				Image file;
				// Example with 10 files: at position 9 the prefetch loads files[0]; at position 4
				// it loads files[5].
				if(array_position + 1 >= files.Count)
				{
					file = Image.FromFile(files[0]);
					// EXIF rotation applies only when the setting reads exactly "true" and the
					// extension is ".jpg" or ".JPG". Other spellings such as ".jpeg" load
					// unrotated.
					if(ini.IniReadValue("settings", "automaticEXIF") == "true")
					{
						if(Path.GetExtension(files[0]) == ".jpg" || Path.GetExtension(files[0]) == ".JPG")
						{
							file = ImageManipulation.exifRotation(file, files[0]);
						}
					}
				}
				else
				{
					file = Image.FromFile(files[array_position + 1]);
					if(ini.IniReadValue("settings", "automaticEXIF") == "true")
					{
						if(Path.GetExtension(files[array_position + 1]) == ".jpg" || Path.GetExtension(files[array_position + 1]) == ".JPG")
						{
							file = ImageManipulation.exifRotation(file,files[array_position + 1]);
						}
					}
				}
				// If the position changed during loading, the image is dropped and the flag stays
				// false, so the next forward press calls open instead.
				if(position == array_position)
				{
					if(nextFile != null)
					{
						lock(nextFile)
						{
							// The clone is stored and the loaded image is disposed right after, so
							// nextFile does not keep the source file open. Image.FromFile holds the
							// file until disposal. The clone it replaces is released.
							nextFile.Dispose();
							nextFile = (Bitmap)file.Clone();
						}
					}
					else
					{
						nextFile = (Bitmap)file.Clone();
					}
					workerNextComplete = true;
				}
				file.Dispose();
			}
			catch(Exception ex)
			{
				// A failed load is swallowed. The cleared flag sends the next forward press to
				// open, which loads from disk again.
				workerNextComplete = false;
			}
		}
		/// <summary>
		/// Prefetches the spread after the current one for manga or comic mode. Example: with 10
		/// files and position 6, manga joins files 8 and 7. From position 8 on, there are not two
		/// pages left, so nextFile becomes null.
		/// </summary>
		private void workNextComicManga()
		{
			// The flag is cleared while the spread is built, so a forward press that runs
			// meanwhile does not use nextFile.
			workerNextComplete = false;
			if(manga)
			{
				// Requiring position < Count - 2 keeps index position + 2 inside the list.
				if(array_position < files.Count - 2)
				{
					nextFile = ImageManipulation.manga_join(files[array_position + 2], files[array_position + 1]);
				}
				else
				{
					nextFile = null;
				}
			}
			else if(comic)
			{
				if(array_position < files.Count - 2)
				{
					nextFile = ImageManipulation.manga_join(files[array_position + 1], files[array_position + 2]);
				}
				else
				{
					nextFile = null;
				}
			}
			// The flag is set even when nextFile is null; Next also checks nextFile for null
			// before using it.
			workerNextComplete = true;
		}
		/// <summary>
		/// Steps back by one image or spread. It starts no prefetch, and the back flag set at the
		/// end stops the next forward press from using nextFile.
		/// </summary>
		void previousToolStripMenuItem1_Click(object sender, EventArgs e)
		{
			if(pictureBox1.Image != null)
			{
				try
				{
					pictureBox1.Image.Dispose();
					GC.Collect();
					if(files.Count != 0)
					{
						if(array_position <= 0)
						{
							array_position = files.Count;
						}
						string slide = files[--array_position % files.Count];
						if(manga)
						{
							if((array_position - 2) >= 0 && array_position <= files.Count - 1)
							{
								pictureBox1.Image = ImageManipulation.manga_join(files[array_position - 1],files[array_position - 2]);
								array_position--;
							}
							else
							{
								// Near the start of the list the spread wraps to the last and
								// first pages, at position Count as in comic below and in Next.
								pictureBox1.Image = ImageManipulation.manga_join(files[files.Count - 1],files[0]);
								array_position = files.Count;
							}
							this.Text = "pViewer " + VER + " [Manga Mode] [" + files[array_position % files.Count] + "] [" + (array_position % files.Count + 1) + "/" + files.Count + "]";
							pictureBox1ResizeAll();
						}
						else if(comic)
						{
							if((array_position - 2) >= 0 && array_position <= files.Count - 1)
							{
								pictureBox1.Image = ImageManipulation.manga_join(files[array_position - 2],files[array_position - 1]);
								array_position--;
							}
							else
							{
								pictureBox1.Image = ImageManipulation.manga_join(files[0],files[files.Count - 1]);
								array_position = files.Count;
							}
							this.Text = "pViewer " + VER + " [Comic Mode] [" + files[array_position % files.Count] + "] [" + (array_position % files.Count + 1) + "/" + files.Count + "]";
							pictureBox1ResizeAll();
						}
						else
						{
							open(slide);
						}
						// Both flags are kept for the next move, and Next reads back before it
						// trusts the prefetched image.
						back = true;
						next = false;
					}
				}
				catch(Exception ex)
				{
					// Only the exception message is shown here, not the full text as in Next.
					MessageBox.Show(ex.Message);
				}
			}
		}
		void setAsWallpaperToolStripMenuItem_Click(object sender, EventArgs e)
		{
			SetWallpaper(fileOpen);
		}
		void openDirectoryInExplorerToolStripMenuItem_Click(object sender, EventArgs e)
		{
			// The explorer "/select," argument opens the containing folder with the file
			// highlighted. Nothing is started when fileOpen is null.
			string arg = string.Format("/select, {0}", fileOpen);
			if(fileOpen != null)
				Process.Start("explorer.exe", arg);
		}
		void infoToolStripMenuItem_Click(object sender, EventArgs e)
		{
			if(pictureBox1.Image != null)
			{
				ShowFileProperties(fileOpen);
			}
		}
		void saveAsToolStripMenuItem_Click(object sender, EventArgs e)
		{
			if(pictureBox1.Image != null)
			{
				SaveFileDialog fileSaveDialog = new SaveFileDialog();
				// The first filter entry combines all formats; the others each pick one extension.
				fileSaveDialog.Filter = "All Supported Files|*.jpg; *.png; *.gif; *.bmp; *.tif|jpg|*.jpg|png|*.png|bmp|*.bmp|gif|*.gif|tiff|*.tif";
				if(fileSaveDialog.ShowDialog() == DialogResult.OK)
				{
					try
					{
						saveImageToDisk(fileSaveDialog.FileName);
					}
					catch(Exception ex)
					{
						MessageBox.Show("An Error has occured: \n" + ex.Message);
					}
				}
				// The dialog is disposed whether or not the save succeeded, because the catch does
				// not rethrow.
				fileSaveDialog.Dispose();
			}
		}
		void pictureBox1_DoubleClick(object sender, EventArgs e)
		{
			if(pictureBox1.Image != null)
			{
				// Double-click toggles full screen when an image is shown; otherwise it opens the
				// file dialog.
				fullscreen(this,EventArgs.Empty);
			}
			else
			{
				openToolStripMenuItem_Click(this,EventArgs.Empty);
			}
		}
		void threeSecondsToolStripMenuItem_Click(object sender, EventArgs e)
		{
			// The three preset handlers differ only in the interval passed to slideshow, in
			// milliseconds.
			fullscreen_SlideShow(this,EventArgs.Empty);
			slideshow(3000);
		}
		void fiveSecondsToolStripMenuItem_Click(object sender, EventArgs e)
		{
			fullscreen_SlideShow(this,EventArgs.Empty);
			slideshow(5000);
		}
		void tenSecondsToolStripMenuItem_Click(object sender, EventArgs e)
		{
			fullscreen_SlideShow(this,EventArgs.Empty);
			slideshow(10000);
		}
		void manualSlideshowToolStripMenuItem_Click(object sender, EventArgs e)
		{
			Slideshow slideshowForm = new Slideshow();
			if(slideshowForm.ShowDialog() == DialogResult.OK)
			{
				try
				{
					fullscreen_SlideShow(this,EventArgs.Empty);
					// The interval comes from the Slideshow dialog and is used only when the
					// dialog closes with OK.
					slideshow(slideshowForm.milliseconds);
				}
				catch(Exception ex)
				{
					MessageBox.Show("An Error has occured: \n" + ex.Message);
				}
			}
		}
		void invertToolStripMenuItem_Click(object sender, EventArgs e)
		{
			garbageCollector();
			// The box receives the image that invert returns in place of the current one.
			pictureBox1.Image = ImageManipulation.invert(pictureBox1.Image);
		}
		void grayscaleToolStripMenuItem_Click(object sender, EventArgs e)
		{
			if(fileOpen != null)
			{
				garbageCollector();
				pictureBox1.Image = ImageManipulation.grayScale((Bitmap)pictureBox1.Image);
			}
		}
		void aboutHelpToolStripMenuItem_Click(object sender, EventArgs e)
		{
			About about = new About();
			about.ShowDialog(this);
		}
		void keyboardShortcutsToolStripMenuItem_Click(object sender, EventArgs e)
		{
			Help help = new Help();
			help.ShowDialog(this);
		}
		void touchWindowsFromInsideToolStripMenuItem_Click(object sender, EventArgs e)
		{
			if(pictureBox1.Image != null)
			{
				// The four view-size flags touch_inside, touch_outside, real_image_dimensions and
				// fit_window are mirrored by the check marks. Choosing a mode clears the other
				// three, and choosing the active mode again turns it off and falls back to
				// pictureBox1_Resize.
				if(touch_inside == false)
				{
					touchWindowsFromOutsideToolStripMenuItem1.Checked = false;
					touchWindowsFromInsideToolStripMenuItem.Checked = true;
					actualImageSizeToolStripMenuItem.Checked = false;
					fitToWindowToolStripMenuItem.Checked = false;
					touch_inside = true;
					real_image_dimensions = false;
					touch_outside = false;
					fit_window = false;
					pictureBox1_Resize_Touch_Inside();
					changeLocation();
				}
				else
				{
					touchWindowsFromInsideToolStripMenuItem.Checked = false;
					pictureBox1_Resize();
					changeLocation();
					touch_inside = false;
				}
			}
		}
		void restoreToolStripMenuItem_Click(object sender, EventArgs e)
		{
			if(pictureBox1.Image != null)
			{
				// Clears all four view-size modes and check marks and returns to the default
				// sizing.
				touchWindowsFromOutsideToolStripMenuItem1.Checked = false;
				touchWindowsFromInsideToolStripMenuItem.Checked = false;
				actualImageSizeToolStripMenuItem.Checked = false;
				fitToWindowToolStripMenuItem.Checked = false;
				touch_inside = false;
				fit_window = false;
				real_image_dimensions = false;
				touch_outside = false;
				pictureBox1_Resize();
				changeLocation();
			}
		}
		void actualImageSizeToolStripMenuItem_Click(object sender, EventArgs e)
		{
			if(pictureBox1.Image != null)
			{
				if(real_image_dimensions == false)
				{
					touchWindowsFromOutsideToolStripMenuItem1.Checked = false;
					touchWindowsFromInsideToolStripMenuItem.Checked = false;
					actualImageSizeToolStripMenuItem.Checked = true;
					fitToWindowToolStripMenuItem.Checked = false;
					// Unlike the other modes, here the flags are set after the resize and
					// relocation calls have run.
					pictureBox1_adaptToImage();
					changeLocation();
					real_image_dimensions = true;
					touch_inside = false;
					fit_window = false;
					touch_outside = false;
				}
				else
				{
					actualImageSizeToolStripMenuItem.Checked = false;
					pictureBox1_Resize();
					changeLocation();
					real_image_dimensions = false;
				}
			}
		}
		void touchWindowsFromOutsideToolStripMenuItem1_Click(object sender, EventArgs e)
		{
			if(touch_outside == false)
			{
				touchWindowsFromOutsideToolStripMenuItem1.Checked = true;
				touchWindowsFromInsideToolStripMenuItem.Checked = false;
				actualImageSizeToolStripMenuItem.Checked = false;
				fitToWindowToolStripMenuItem.Checked = false;
				touch_outside = true;
				real_image_dimensions = false;
				fit_window = false;
				touch_inside = false;
				fit_window = false;
				pictureBox1_Resize_Touch_Outside();
				changeLocation();
			}
			else
			{
				touch_outside = false;
				touchWindowsFromOutsideToolStripMenuItem1.Checked = false;
				pictureBox1_Resize();
				changeLocation();
			}
		}
		void fitToWindowToolStripMenuItem_Click(object sender, EventArgs e)
		{
			if(pictureBox1.Image != null)
			{
				if(fit_window == false)
				{
					touchWindowsFromOutsideToolStripMenuItem1.Checked = false;
					touchWindowsFromInsideToolStripMenuItem.Checked = false;
					actualImageSizeToolStripMenuItem.Checked = false;
					fitToWindowToolStripMenuItem.Checked = true;
					fit_window = true;
					touch_inside = false;
					real_image_dimensions = false;
					touch_outside = false;
					pictureBox1_Fit_Window();
					changeLocation();
				}
				else
				{
					fitToWindowToolStripMenuItem.Checked = false;
					pictureBox1_Resize();
					changeLocation();
					fit_window = false;
				}
			}
		}
		void mangaModeToolStripMenuItem_Click(object sender, EventArgs e)
		{
			if(pictureBox1.Image != null)
			{
				// Spreads need at least two files, so with one file the command does nothing.
				if(files.Count > 1)
				{
					// Entering manga mode. Example with 10 files at position 3: files[4] and the
					// open file are joined and the position becomes 4. At position 9 or above the
					// wrap spread is shown and the position becomes 0.
					if(manga == false)
					{
						manga = true;
						comic = false;
						mangaModeToolStripMenuItem.Checked = true;
						comicModeToolStripMenuItem.Checked = false;
						// On the last file, or on the other mode's wrap spread (position Count), the
						// first spread wraps to the last and first pages. The position moves to the
						// spread's second page, the first file.
						if(array_position >= files.Count - 1)
						{
							pictureBox1.Image = ImageManipulation.manga_join(files[files.Count - 1],files[0]);
							array_position = 0;
						}
						else
						{
							pictureBox1.Image = ImageManipulation.manga_join(files[array_position + 1],fileOpen);
							array_position++;
						}
						Thread prefetch = new Thread(workNextComicManga);
						prefetch.Start();
						this.Text = "pViewer " + VER + " [Manga Mode] [" + files[array_position] + "] [" + (array_position + 1) + "/" + files.Count + "]";
						pictureBox1ResizeAll();
					}
					else
					{
						// Leaving manga mode reopens the current file as a single image; the wrap
						// spread's position Count becomes the first file's.
						array_position %= files.Count;
						open(files[array_position]);
						manga = false;
						mangaModeToolStripMenuItem.Checked = false;
					}
					// Both branches clear the flag. When entering, the thread started above sets
					// it again once it finishes.
					workerNextComplete = false;
				}
			}
		}
		void deleteFileFromDriveToolStripMenuItem_Click(object sender, EventArgs e)
		{
			// Deleting is allowed only for a single image on disk: not in manga or comic mode, not
			// inside an archive, and not on a screenshot, which is detected by the title
			// containing "[Screenshot]".
			if(fileOpen != "" && !manga && !comic && !zip && !this.Text.Contains("[Screenshot]"))
			{
				// Confirmation is asked only when the askDelete setting reads exactly "true".
				if(ini.IniReadValue("settings", "askDelete") == "true")
				{
					if(MessageBox.Show("Do you really want to delete the file?","Confirm delete", MessageBoxButtons.YesNo) == DialogResult.Yes)
					{
						deleteFile();
					}
				}
				else
				{
					deleteFile();
				}
				
			}
			else
			{
				MessageBox.Show("You can't delete a file while in Manga Mode, Comic Mode, when viewing a screenshot you just took or while inside an archive.");
			}
		}
		void settingsToolStripMenuItem_Click(object sender, EventArgs e)
		{
			Settings settings = new Settings();
			settings.ShowDialog(this);
		}
		/// <summary>
		/// Mirrors the manga mode toggle with the page order reversed: the earlier file is passed
		/// first to manga_join.
		/// </summary>
		void comicModeToolStripMenuItem_Click(object sender, EventArgs e)
		{
			if(pictureBox1.Image != null)
			{
				if(files.Count > 1)
				{
					if(comic == false)
					{
						comic = true;
						manga = false;
						comicModeToolStripMenuItem.Checked = true;
						mangaModeToolStripMenuItem.Checked = false;
						if(array_position >= files.Count-1)
						{
							// The wrap spread puts the first file before the last one; like manga,
							// it sets the position to 0.
							pictureBox1.Image = ImageManipulation.manga_join(files[0],files[files.Count - 1]);
							array_position = 0;
						}
						else
						{
							pictureBox1.Image = ImageManipulation.manga_join(fileOpen,files[array_position + 1]);
							array_position++;
						}
						Thread prefetch = new Thread(workNextComicManga);
						prefetch.Start();
						this.Text = "pViewer " + VER + " [Comic Mode] [" + files[array_position] + "] [" + (array_position + 1) + "/" + files.Count + "]";
						pictureBox1ResizeAll();
					}
					else
					{
						// Leaving comic mode reduces the wrap position Count to 0 before the
						// single image is reopened.
						array_position %= files.Count;
						open(files[array_position]);
						comic = false;
						comicModeToolStripMenuItem.Checked = false;
					}
					workerNextComplete = false;
				}
			}
		}
		void readEXIFDataToolStripMenuItem_Click(object sender, EventArgs e)
		{
			EXIF ExifForm = new EXIF();
			if(!File.Exists(fileOpen))
			{
				MessageBox.Show(this, "Please enter a valid filename", "File not found", MessageBoxButtons.OK);
				ExifForm.Dispose();
				return;
			}
			ExifReader reader = null;
			try
			{
				reader = new ExifReader(fileOpen);
				string strMessage = "";
				// Every value of the ExifTags enum is tried except MakerNote and UserComment.
				// GetTagValue returns false for tags the file lacks, and those are skipped.
				foreach(ushort tag in Enum.GetValues(typeof(ExifTags))){
					if(tag == (ushort) ExifTags.MakerNote || tag == (ushort) ExifTags.UserComment) 
						continue; //exclude these tags
					object val;
					if(reader.GetTagValue<object>(tag, out val)){
						string strVal;
						// Array values are joined with ", " and the trailing separator is cut off.
						// Example: {1, 2, 3} becomes "1, 2, 3".
						if(val is Array){
							strVal = "";
							foreach(object s in ((Array)val))
								strVal += s + ", ";
							strVal = strVal.Substring(0, strVal.Length - 2);	//trim last comma
						}else strVal = val.ToString();
						strMessage += string.Format("{0}: {1}\r\n", Enum.GetName(typeof(ExifTags), tag), strVal);
					}
				}
				// Removes the final "\r\n". If no tag was found the string is empty, Substring
				// throws, and the catch shows that message.
				strMessage = strMessage.Substring(0, strMessage.Length-2);
				ExifForm.textBox1.Text = strMessage;
				ExifForm.textBox1.Select(0,0);
				ExifForm.ShowDialog();
				reader.Dispose();
			}
			catch(Exception ex)
			{
				MessageBox.Show(this, ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				if(reader != null) reader.Dispose();
			}
			finally
			{
				// The finally block disposes the form on every path through the try; the early
				// return above disposes it on its own.
				ExifForm.Dispose();
			}
		}
		void whiteBackgroundToolStripMenuItem_Click(object sender, EventArgs e)
		{
			// Turning white off restores black in full screen and dark grey (40,40,40) otherwise,
			// on the form, the picture box and the panel alike.
			if(whiteColor == false)
			{
				this.BackColor = Color.White;
				pictureBox1.BackColor = Color.White;
				panel1.BackColor = Color.White;
				whiteColor = true;
			}
			// If not the default color depends on fullscreen state
			else
			{
				if(full_screen == true)
				{
					this.BackColor = Color.Black;
					pictureBox1.BackColor = Color.Black;
					panel1.BackColor = Color.Black;
					whiteColor = false;
				}
				else
				{
					this.BackColor = Color.FromArgb(40,40,40);
					pictureBox1.BackColor = Color.FromArgb(40,40,40);
					panel1.BackColor = Color.FromArgb(40,40,40);
					whiteColor = false;
				}
			}
		}
		void saveToolStripMenuItem_Click(object sender, EventArgs e)
		{
			saveImage();
		}
		void addBlackBorderToolStripMenuItem_Click(object sender, EventArgs e)
		{
			garbageCollector();
			// The image is replaced by the bordered one, so the box is resized and placed again
			// for its new size.
			pictureBox1.Image = ImageManipulation.blackBorder(pictureBox1.Image);
			pictureBox1_Resize();
			changeLocation();
		}
		void addWhiteBorderToolStripMenuItem_Click(object sender, EventArgs e)
		{
			garbageCollector();
			pictureBox1.Image = ImageManipulation.whiteBorder(pictureBox1.Image);
			pictureBox1_Resize();
			changeLocation();
		}
		/// <summary>
		/// Opens the Effects dialog as a sharpen preview on a copy scaled with 265 and 216. The
		/// full image is sharpened in place only when the dialog returns OK.
		/// </summary>
		void sharpenToolStripMenuItem_Click(object sender, EventArgs e)
		{
			if(pictureBox1.Image != null)
			{
				Effects form = new Effects();
				form.sharpenAmountLabel.Text = "Amount:";
				form.sharpenRadiusLabel.Text = "Radius:";
				// Amount ranges from 0 to 100 and Radius from 0 to 255; both bars feed the same
				// SharpenEffect.
				form.sharpenAmountBar.Maximum = 100;
				form.sharpenAmountBar.Minimum = 0;
				form.sharpenRadiusBar.Maximum = 255;
				form.sharpenRadiusBar.Minimum = 0;
				Image mini = ImageManipulation.ScaleImage(pictureBox1.Image, 265, 216);
				form.pictureBox1.Image = (Bitmap)mini.Clone();
				// Pressing either bar restores the preview from a fresh clone of mini, so
				// releasing it sharpens the unsharpened copy and effects do not stack.
				form.sharpenAmountBar.MouseDown += (sender1,ev) => {
				form.pictureBox1.Image.Dispose();
				form.pictureBox1.Image = (Bitmap)mini.Clone();
				form.pictureBox1.Invalidate();
				};
				// Releasing a bar sharpens the preview in place with the current values of both
				// bars.
				form.sharpenAmountBar.MouseUp += (sender1,ev) => {
				Cursor.Current = Cursors.WaitCursor;
				GDIPlusX.GDIPlus11.Effects.SharpenEffect sharp = new GDIPlusX.GDIPlus11.Effects.SharpenEffect();
				sharp.Radius= form.sharpenRadiusBar.Value;
				sharp.Amount = form.sharpenAmountBar.Value;
				Rectangle rec1 = new Rectangle(0,0,form.pictureBox1.Image.Width,form.pictureBox1.Image.Height);
				((Bitmap)form.pictureBox1.Image).ApplyEffect(sharp,rec1);
				pictureBox1.Invalidate();
				Cursor.Current = Cursors.Arrow;
				form.pictureBox1.Invalidate();
				};
				form.sharpenRadiusBar.MouseDown += (sender1,ev) => {
				form.pictureBox1.Image.Dispose();
				form.pictureBox1.Image = (Bitmap)mini.Clone();
				form.pictureBox1.Invalidate();
				};
				form.sharpenRadiusBar.MouseUp += (sender1,ev) => {
				Cursor.Current = Cursors.WaitCursor;
				GDIPlusX.GDIPlus11.Effects.SharpenEffect sharp = new GDIPlusX.GDIPlus11.Effects.SharpenEffect();
				sharp.Radius= form.sharpenRadiusBar.Value;
				sharp.Amount = form.sharpenAmountBar.Value;
				Rectangle rec1 = new Rectangle(0,0,form.pictureBox1.Image.Width,form.pictureBox1.Image.Height);
				((Bitmap)form.pictureBox1.Image).ApplyEffect(sharp,rec1);
				pictureBox1.Invalidate();
				Cursor.Current = Cursors.Arrow;
				form.pictureBox1.Invalidate();
				};
				form.sharpenAmountLabel.Visible = true;
				form.sharpenAmountBar.Visible = true;
				form.sharpenRadiusBar.Visible = true;
				form.sharpenRadiusLabel.Visible = true;
				form.Text = "Sharpen";
				DialogResult result = form.ShowDialog(this);
				if(result == DialogResult.OK)
				{
					Cursor.Current = Cursors.WaitCursor;
					GDIPlusX.GDIPlus11.Effects.SharpenEffect sharp = new GDIPlusX.GDIPlus11.Effects.SharpenEffect();
					sharp.Radius= form.sharpenRadiusBar.Value;
					sharp.Amount = form.sharpenAmountBar.Value;
					Rectangle rec = new Rectangle(0,0,pictureBox1.Image.Width,pictureBox1.Image.Height);
					((Bitmap)pictureBox1.Image).ApplyEffect(sharp,rec);
					pictureBox1.Invalidate();
					Cursor.Current = Cursors.Arrow;
				}
				// mini, the last preview image and the form are all disposed whether the dialog
				// returned OK or not.
				mini.Dispose();
				form.pictureBox1.Image.Dispose();
				form.Dispose();
			}
		}
	}
}
