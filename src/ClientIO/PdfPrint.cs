/*
 * Builds a PDF report in memory from data the caller supplies, writes it to a numbered file in the
 * user's documents folder as soon as the form appears, and then lets the user preview that file or
 * copy it elsewhere. The Shown handler picks one of three builders from Type. Grid reports walk a
 * DataGridView in three passes through PGStep: gather the longest text per column, draw the column
 * titles, then draw each row. Detail reports print label and value pairs, and chat reports print
 * only the filter lines. All builders share drawing state held in fields (document, current page
 * and surface, font, vertical offset, page number, column widths), and PrintHeader and PrintFooter
 * frame each page; the Save, Save As and Preview buttons find the generated file again through
 * lInitialDirectory, Fpref and the name kept in textFile.Tag.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Diagnostics;

using QuameLin;
using StructuriesObjects;

using PdfSharp.Drawing;
using PdfSharp.Pdf;




namespace ClientIO
{
	/// <summary>
	/// Dialog that writes grid, detail or chat data to a PDF file and previews or saves it.
	/// </summary>
	public class PdfPrint : Form
	{
		/// <summary>
		/// Source data whose expected type depends on Type: grid reports cast it to DataGridView,
		/// detail reports cast it to List&lt;string[]&gt;, and chat reports do not read it. A value
		/// of the wrong type makes the cast throw while the form is being shown.
		/// </summary>
		public object Gobject { get; set; }
		/// <summary>
		/// Report selector compared against FormTypes values cast to int; it chooses the builder in
		/// the Shown handler and, for grid reports, the column layout in PGStep.
		/// </summary>
		public int Type { get; set; }
		/// <summary>
		/// When true, the Shown handler clicks Preview right after saving, so the file is started
		/// and the form closes without waiting for the user.
		/// </summary>
		public bool RightClick { get; set; }
		/// <summary>
		/// Expected to be a List&lt;string&gt;; each entry becomes one printed line above a grid,
		/// or the body of a chat report. Null or an empty list prints nothing.
		/// </summary>
		public object FilterList { get; set; }
		/// <summary>
		/// File name without directory. The grid and detail builders overwrite it with the report
		/// name plus ".pdf"; the chat builder keeps a non-empty caller value as the base name, and
		/// reads its Length, so it must not be null for chat reports.
		/// </summary>
		public string Fname { get; set; }
		/// <summary>
		/// Prefix such as "\\_0" chosen by the save loop in the Shown handler. It sits between the
		/// directory and the file name, so every later copy or preview adds it again to reach the
		/// file actually written.
		/// </summary>
		public string Fpref = "";
		/// <summary>
		/// Set to the user's Personal folder when the form is shown; the generated file is written
		/// there and the Save As dialog opens there.
		/// </summary>
		public string lInitialDirectory = "";
		/// <summary>
		/// Appended to the chat report title only; the chat file name is built from Fname without
		/// it.
		/// </summary>
		public string CHnameTo { get; set; }
		public int CHTType { get; set; }



		Variety Variety;
		Origin Origin;
		Currency Currency;
		Category Category;
		AlcoholContent AlcoholContent;
		Parity Parity;

		/// <summary>
		/// Longest text seen so far in each column slot, filled by step 1 of the grid layouts. The
		/// slots start empty, so the first non-empty cell wins and only a longer one replaces it.
		/// Length is counted in characters, not in measured width, so a short string in wide
		/// letters can lose to a longer narrow one.
		/// </summary>
		private string[] s = { "", "", "", "", "", "", "", "", "", "", "", "" };
		/// <summary>
		/// Column widths in points: PGrid sets l[k] to the measured width of s[k] plus rowspace,
		/// and each column is placed at the running sum of the widths before it. Only slots 0 to 8
		/// are measured, so l[9] to l[11] stay 0.
		/// </summary>
		private int[] l = new int[12];
		/// <summary>
		/// Vertical offset in points below topMargin for the next line. Each printed line adds 12
		/// and a page break resets it to 12, so it stays tied to the 12-point line height used
		/// throughout.
		/// </summary>
		private int lineInc = 1;
		/// <summary>
		/// Page number printed by PrintFooter; each page break increments it after the old page's
		/// footer is drawn.
		/// </summary>
		private int lineno = 1;

		/// <summary>
		/// Document being built; it stays null until a builder runs, and the Shown handler saves it
		/// right after.
		/// </summary>
		private PdfDocument pdf = null;
		/// <summary>
		/// Current page and, below, its drawing surface; both are replaced together at each page
		/// break, so every DrawString after a break lands on the new page.
		/// </summary>
		private PdfPage pdfPage = null;
		private XGraphics graph = null;
		/// <summary>
		/// Logo loaded from the "LogoPdf" resource; PrintHeader draws it on every page, so a
		/// builder must load it before the first header.
		/// </summary>
		private PdfSharp.Drawing.XImage xImage = null;
		/// <summary>
		/// Row image for grid reports, replaced for each row in step 3 of the layouts.
		/// </summary>
		private PdfSharp.Drawing.XImage sImage = null;

		/// <summary>
		/// Gap in points added to each measured column width. It starts at 20; the user grid sets
		/// it to 10 in its step 1, which runs before PGrid measures, so the smaller gap is the one
		/// used.
		/// </summary>
		private int rowspace = 20;
		/// <summary>
		/// X position in points where every line of text starts; column positions and footer
		/// positions are offsets from it.
		/// </summary>
		private int leftMargin = 40;
		/// <summary>
		/// Y position in points where the body starts, below the logo drawn at y 3 and the title at
		/// y 15.
		/// </summary>
		private int topMargin = 82;
		/// <summary>
		/// Lines per page. The builders break when their line counter reaches a multiple of this
		/// value, and PrintFooter places the footer at 82 + 60 × 12 + 12 = 814 points from the top.
		/// </summary>
		private int pagelines = 60;

		/// <summary>
		/// Font for all PDF drawing and for the column measurement in PGrid. The admin grid layouts
		/// replace it with 8-point Arial, and that smaller font then also applies to the header and
		/// footer of those reports.
		/// </summary>
		private XFont font = new XFont("Arial", 10, XFontStyleEx.Regular);
		/// <summary>
		/// System.Drawing font; PDetail measures text with it, and the grid methods reassign it
		/// alongside font.
		/// </summary>
		private Font pfont = new Font("Arial", 10, FontStyle.Regular);
		private System.Windows.Forms.Button buttonCancel;
		private System.Windows.Forms.Button buttonSave;
		private System.Windows.Forms.Button buttonPreview;
		private System.Windows.Forms.TextBox textFile;
		private System.Windows.Forms.Button buttonSaveAs;
		private System.Windows.Forms.Label pathFile;
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// No PDF is built here: InitializeComponent hooks ShowDialog to the Shown event, so the
		/// input properties can be set after construction but must be set before the form is
		/// displayed.
		/// </summary>
		public PdfPrint()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}


		/// <summary>
		/// Runs when the form is shown: builds the document for Type, writes it to the documents
		/// folder under the first prefix that saves, fills the name and path controls, and may jump
		/// straight to preview. Because this runs on Shown, the dialog is already visible while the
		/// PDF is drawn and written.
		/// </summary>
		private void ShowDialog(object sender, EventArgs e)
		{
			// Grid types go to PGrid, detail types to PDetail and the two chat types to PChat,
			// each passing the type name, which becomes the PDF title and the base of the file
			// name. If Type matches no branch, pdf stays null, every save attempt below throws,
			// and the tenth failure's message is shown.
			if (Type == (int)FormTypes.Offers_White_Wine) PGrid("Offers_White_Wine");
			else if (Type == (int)FormTypes.Admin_Offers_Wines) PGrid("Admin_Offers_Wines");
			else if (Type == (int)FormTypes.Offers_Red_Wine) PGrid("Offers_Red_Wine");
			else if (Type == (int)FormTypes.Offers_Rose_Wine) PGrid("Offers_Rose_Wine");
			else if (Type == (int)FormTypes.Offers_Concentrate) PGrid("Offers_Concentrate");
			else if (Type == (int)FormTypes.Admin_Offers_Concentrates) PGrid("Admin_Offers_Concentrates");
			else if (Type == (int)FormTypes.Offers_Search_Wine) PGrid("Offers_Search_Wine");
			else if (Type == (int)FormTypes.Offers_Favorite_Wine) PGrid("Offers_Favorite_Wine");
			else if (Type == (int)FormTypes.Inquiries_All_Wines) PGrid("Inquiries_All_Wines");
			else if (Type == (int)FormTypes.Inquiries_White_Wine) PGrid("Inquiries_White_Wine");
			else if (Type == (int)FormTypes.Admin_Inquiries_Wines) PGrid("Admin_Inquiries_Wines");
			else if (Type == (int)FormTypes.Inquiries_Red_Wine) PGrid("Inquiries_Red_Wine");
			else if (Type == (int)FormTypes.Inquiries_Rose_Wine) PGrid("Inquiries_Rose_Wine");
			else if (Type == (int)FormTypes.Inquiries_Concentrate) PGrid("Inquiries_Concentrate");
			else if (Type == (int)FormTypes.Admin_Inquiries_Concentrates) PGrid("Admin_Inquiries_Concentrates");
			else if (Type == (int)FormTypes.Admin_Users) PGrid("Admin_Users");
			else if (Type == (int)FormTypes.Offers_Transport_Wine) PGrid("Offers_Transport_Wine");
			else if (Type == (int)FormTypes.Inquiries_Transport_Wine) PGrid("Inquiries_Transport_Wine");
			else if (Type == (int)FormTypes.Detail_Offer_White_Wine) PDetail("Detail_Offer_White_Wine");
			else if (Type == (int)FormTypes.Detail_Offer_Red_Wine) PDetail("Detail_Offer_Red_Wine");
			else if (Type == (int)FormTypes.Detail_Offer_Rose_Wine) PDetail("Detail_Offer_Rose_Wine");
			else if (Type == (int)FormTypes.Detail_Offer_Transport_Wine) PDetail("Detail_Offer_Transport_Wine");
			else if (Type == (int)FormTypes.Admin_Detail_Offer_Wine) PDetail("Admin_Detail_Offer_Wine");
			else if (Type == (int)FormTypes.Detail_Offer_Concentrate) PDetail("Detail_Offer_Concentrate");
			else if (Type == (int)FormTypes.Admin_Detail_Offer_Concentrate) PDetail("Admin_Detail_Offer_Concentrate");
			else if (Type == (int)FormTypes.Detail_Inquiry_White_Wine) PDetail("Detail_Inquiry_White_Wine");
			else if (Type == (int)FormTypes.Detail_Inquiry_Red_Wine) PDetail("Detail_Inquiry_Red_Wine");
			else if (Type == (int)FormTypes.Detail_Inquiry_Rose_Wine) PDetail("Detail_Inquiry_Rose_Wine");
			else if (Type == (int)FormTypes.Detail_Inquiry_Transport_Wine) PDetail("Detail_Inquiry_Transport_Wine");
			else if (Type == (int)FormTypes.Admin_Detail_Inquiry_Wine) PDetail("Admin_Detail_Inquiry_Wine");
			else if (Type == (int)FormTypes.Detail_Inquiry_Concentrate) PDetail("Detail_Inquiry_Concentrate");
			else if (Type == (int)FormTypes.Admin_Detail_Inquiry_Concentrate) PDetail("Admin_Detail_Inquiry_Concentrate");
			else if (Type == (int)FormTypes.Detail_User) PDetail("Detail_User");
			else if (Type == (int)FormTypes.Admin_Detail_User) PDetail("Admin_Detail_User");
			else if (Type == (int)FormTypes.Detail_Graph) PDetail("Detail_Graph");
			else if (Type == (int)FormTypes.Chat_Admin) PChat("Chat_Admin");
			else if (Type == (int)FormTypes.Admin_Chat) PChat("Admin_Chat");

			// Environment.SpecialFolder.Personal is the user's documents folder; the file is
			// written there before the user makes any choice.
			lInitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
			// Text holds the name the user sees and may edit or replace through Save As; Tag keeps
			// the generated name, so the file on disk can still be found as lInitialDirectory +
			// Fpref + Tag.
			textFile.Text = Fname;
			textFile.Tag = Fname;
			// The label starts at the documents folder. Save copies into the folder it shows, so
			// with nothing changed the target is the same folder under the name without prefix:
			// _0Detail_User.pdf is copied to Detail_User.pdf.
			pathFile.Text = lInitialDirectory;


			// add error skip counter
			for (int cSkip = 0; cSkip < 10; cSkip++)
			{
				// Tries the prefixes "\\_0" through "\\_9" and stops at the first save that
				// succeeds, so a failing target does not end the attempt. For example, if writing
				// _0Admin_Users.pdf throws, the report is written as _1Admin_Users.pdf instead.
				try
				{
					// Fpref keeps the last prefix tried, so after a success it names the file
					// actually written, and every button relies on that.
					Fpref = "\\_" + cSkip.ToString();
					pdf.Save(lInitialDirectory + Fpref + textFile.Text);
					break;
				}
				catch (Exception ex)
				{
					// Earlier failures are dropped silently; only the tenth attempt reports its
					// message, and Fpref then remains "\\_9".
					if (cSkip == 9) MessageBox.Show(ex.Message);
				}
			}


			// PerformClick runs buttonPreview_Click, which starts the saved file and closes this
			// form.
			if (RightClick) buttonPreview.PerformClick();
		}



		/// <summary>
		/// Builds a report whose body is the FilterList lines, one per 12-point line, with a page
		/// break whenever the line counter reaches a multiple of pagelines. Gobject is not read
		/// here, and the font field keeps its current value, 10-point Arial unless something
		/// changed it earlier.
		/// </summary>
		private void PChat(string ltitle)
		{
			pdf = new PdfDocument();
			// Fname must already be non-null here; an empty name falls back to the chat type name,
			// such as "Chat_Admin".
			if (Fname.Length == 0) Fname = ltitle;

			// The title gets CHnameTo but the file name does not: with Fname "Chat" and CHnameTo
			// "_42", the title is "Chat_42" and the file "Chat.pdf".
			ltitle = Fname + CHnameTo;                            // set a title
			Fname += ".pdf";
			pdfPage = pdf.AddPage();
			graph = XGraphics.FromPdfPage(pdfPage);
			// The cast assumes the "LogoPdf" resource is a Bitmap; PrintHeader needs xImage set
			// before it runs on the next lines.
			xImage = PdfImg.FromImage((Bitmap)ProgramProp.RSM.GetObject("LogoPdf"));

			// The document title and the page header both use the combined title built above.
			pdf.Info.Title = ltitle;
			PrintHeader(ltitle);

			// i counts lines used on the page for the break test; it starts at 1 and is bumped
			// once more before the first line is drawn.
			int i = 1;
			if (FilterList != null && ((List<String>)FilterList).Count > 0)
			{
				// A 12-point gap before the first line. Since lineInc starts at 1 from its field
				// initializer, the first line lands at 82 + 13 = 95 points.
				lineInc += 12;
				i++;
				foreach (string lFilter_1 in (List<String>)FilterList)
				{
					// Each entry is drawn top-left in a rectangle as large as the page, starting
					// at its line, so text is not wrapped and a long entry runs off the right
					// edge.
					graph.DrawString(lFilter_1, font, XBrushes.Black, new XRect(leftMargin, topMargin + lineInc, pdfPage.Width.Point, pdfPage.Height.Point), XStringFormats.TopLeft);
					lineInc += 12;
					// Convert.ToInt32 rounds, but page × pagelines equals i only when i is an
					// exact multiple of pagelines, so this is an i % 60 == 0 test. Starting from
					// 2, the break follows the line drawn at i = 60, leaving 59 lines on the first
					// page.
					int page = Convert.ToInt32((Decimal)i / pagelines);
					if (page * pagelines == i)
					{
						// A break closes the old page with its footer, opens a new page and
						// surface, redraws the header, and restarts lineInc at 12 so the next line
						// sits at 94 points.
						PrintFooter(lineno);
						pdfPage = pdf.AddPage();
						graph = XGraphics.FromPdfPage(pdfPage);
						xImage.Interpolate = false;
						PrintHeader(ltitle);
						lineInc = 12;
						// This extra increment, plus the one after the block, moves i from 60 to
						// 62, so the next break comes at 120 and later pages also hold 59 lines.
						i++;
						lineno++;
					}
					i++;
				}
				// lineInc is positive at this point, so the last page gets its footer. When
				// FilterList is null or empty this whole block is skipped, and the page has a
				// header but no footer.
				if (lineInc > 0) PrintFooter(lineno);
			}
		}



		/// <summary>
		/// Builds a table report from the DataGridView in Gobject using the column layout PGStep
		/// picks for Type. The order matters: step 1 runs before measuring because it fills s and
		/// may switch font and rowspace, and the step 2 titles are drawn once, on the first page
		/// only.
		/// </summary>
		private void PGrid(string lfile)
		{
			pdf = new PdfDocument();
			// The file name is always the report type name here, replacing any Fname the caller
			// set.
			Fname = lfile + ".pdf";
			pdfPage = pdf.AddPage();
			graph = XGraphics.FromPdfPage(pdfPage);
			xImage = PdfImg.FromImage((Bitmap)ProgramProp.RSM.GetObject("LogoPdf"));
			// Resets both fonts to 10 points before step 1; the admin layouts then replace them
			// with 8-point fonts, so the widths are measured in the same font the rows are drawn
			// with.
			font = new XFont("Arial", 10, XFontStyleEx.Regular);
			pfont = new Font("Arial", 10, FontStyle.Regular);


			PGStep(1, Type, null);
			XSize size = new XSize();
			var graphics = Graphics.FromImage(new Bitmap(1, 1));
			// A one-by-one point measuring context is enough because MeasureString only needs the
			// font; its unit is points, the same unit as the page positions.
			var measureGraph = XGraphics.CreateMeasureContext(new XSize(1, 1), XGraphicsUnit.Point, XPageDirection.Downwards);
			for (int i = 0; i < 9; i++)
			{
				// Measures slots 0 to 8 of s. Example: if the longest ID text is 31.6 points wide
				// and rowspace is 20, l[0] = 32 + 20 = 52, so the next column starts 52 points
				// right of the ID column. Convert.ToInt32 rounds to the nearest whole point.
				size = measureGraph.MeasureString(s[i], font);
				l[i] = Convert.ToInt32(size.Width) + rowspace;
			}


			// The PDF title and the first page header both show the report type name.
			pdf.Info.Title = lfile;
			PrintHeader(lfile);

			// i2 counts the 12-point lines used on the page, starting at 1; each filter line, the
			// title line and the two-line gap before the rows bump it, so the break test below
			// matches the space already taken.
			int i2 = 1;


			// WRITE FILTER ARRAY
			if (FilterList != null && ((List<String>)FilterList).Count > 0)
			{
				// A 12-point gap before the filter lines, counted as one line.
				lineInc += 12;
				i2++;
				foreach (string lFilter_1 in (List<String>)FilterList)
				{
					// Each filter entry is one line at leftMargin; this loop has no break test of
					// its own, only the row loop below checks for a new page.
					graph.DrawString(lFilter_1, font, XBrushes.Black, new XRect(leftMargin, topMargin + lineInc, pdfPage.Width.Point, pdfPage.Height.Point), XStringFormats.TopLeft);
					lineInc += 12;
					i2++;
				}
			}


			// One more line of space, then step 2 draws the column titles at the current lineInc.
			lineInc += 12;
			i2++;
			PGStep(2, Type, null);

			// Two lines (24 points) between the titles and the first row, counted twice in i2.
			lineInc = lineInc + 12 + 12;
			i2++;
			i2++;
			// Each grid row becomes one 12-point line. With no filter lines, i2 is 4 at the first
			// row, so the break follows the row checked at 60, the 57th; later pages hold 59 rows
			// because the break adds an extra count.
			foreach (DataGridViewRow lRow in ((DataGridView)Gobject).Rows)
			{
				// Step 3 draws the row at the current lineInc, before lineInc moves down for the
				// next row.
				PGStep(3, Type, lRow);

				lineInc += 12;

				// Same exact-multiple test as in PChat: the product equals i2 only when i2 is a
				// multiple of pagelines.
				int page = Convert.ToInt32((Decimal)i2 / pagelines);
				if (page * pagelines == i2)
				{
					PrintFooter(lineno);
					pdfPage = pdf.AddPage();
					graph = XGraphics.FromPdfPage(pdfPage);
					xImage.Interpolate = false;
					PrintHeader(lfile);
					// Rows on a new page start at 82 + 12 = 94 points; the column titles from step
					// 2 are not repeated.
					lineInc = 12;
					i2++;
					lineno++;
				}
				i2++;
			}
			// lineInc is positive here, so the last page receives its footer with the final page
			// number.
			if (lineInc > 0) PrintFooter(lineno);
		}



		/// <summary>
		/// Routes a grid step to the column layout for the report type. Step 1 gathers the longest
		/// texts, step 2 draws the titles, and step 3 draws one row; row is null for the first two.
		/// The Type parameter hides the property of the same name, and PGrid passes the property.
		/// </summary>
		private void PGStep(int Step, int Type, DataGridViewRow row)
		{
			if (Type == (int)FormTypes.Offers_White_Wine ||
					Type == (int)FormTypes.Offers_Red_Wine ||
					Type == (int)FormTypes.Offers_Rose_Wine ||
					Type == (int)FormTypes.Offers_Search_Wine ||
					Type == (int)FormTypes.Offers_Favorite_Wine)
			{
				GOffersW(Step, row);
			}
			else if (Type == (int)FormTypes.Offers_Concentrate)
			{
				GOffersC(Step, row);
			}
			else if (Type == (int)FormTypes.Inquiries_All_Wines ||
							Type == (int)FormTypes.Inquiries_White_Wine ||
							Type == (int)FormTypes.Inquiries_Red_Wine ||
							Type == (int)FormTypes.Inquiries_Rose_Wine)
			{
				GInquiriesW(Step, row);
			}
			else if (Type == (int)FormTypes.Inquiries_Concentrate)
			{
				GInquiriesC(Step, row);
			}
			else if (Type == (int)FormTypes.Admin_Offers_Wines)
			{
				GOffersA(Step, row);
			}
			else if (Type == (int)FormTypes.Admin_Offers_Concentrates)
			{
				GOffersCA(Step, row);
			}
			else if (Type == (int)FormTypes.Admin_Inquiries_Wines)
			{
				GInquiriesA(Step, row);
			}
			else if (Type == (int)FormTypes.Admin_Inquiries_Concentrates)
			{
				GInquiriesCA(Step, row);
			}
			else if (Type == (int)FormTypes.Admin_Users)
			{
				GUsersA(Step, row);
			}
			else if (Type == (int)FormTypes.Offers_Transport_Wine ||
				Type == (int)FormTypes.Inquiries_Transport_Wine)
			{
				GOffersInqT(Step, row);
			}
		}

		/// <summary>
		/// Scales a logo dimension to 40 percent: a logo 200 points wide is drawn 80 points wide.
		/// </summary>
		private static double Presize(double previous)
		{
			return previous * 0.4;
		}

		/// <summary>
		/// Draws the logo and the title at the top of the current page using graph, pdfPage, xImage
		/// and font, so a builder must have set all four before calling it.
		/// </summary>
		private void PrintHeader(string ltitle)
		{
			// Turns off smoothing for the scaled logo; it is set again on each page because the
			// same image object is reused.
			xImage.Interpolate = false;
			// The negative x places the logo's left edge 15 points outside the page, with its top
			// 3 points from the top edge.
			graph.DrawImage(xImage, -15, 3, Presize(xImage.PointWidth), Presize(xImage.PointHeight));
			// The title sits at x = 40 + 230 = 270, y = 15, in the current font, top-left in a
			// rectangle as large as the page.
			graph.DrawString(ltitle, font, XBrushes.Black, new XRect(leftMargin + 230, 15, pdfPage.Width.Point, pdfPage.Height.Point), XStringFormats.TopLeft);
		}


		/// <summary>
		/// Draws the date and time, a fixed text and the page number on one line at y = 814 points,
		/// at x = 40, 270 and 550. The position comes from pagelines, not from how far the page was
		/// filled.
		/// </summary>
		private void PrintFooter(int lineno)
		{
			// The timestamp is taken when each footer is drawn and formatted with the current
			// culture.
			graph.DrawString(DateTime.Now.ToString(), font, XBrushes.Black, new XRect(leftMargin, topMargin + (pagelines * 12) + 12, pdfPage.Width.Point, pdfPage.Height.Point), XStringFormats.TopLeft);
			graph.DrawString("www.wine-market.example", font, XBrushes.Black, new XRect(leftMargin + 230, topMargin + (pagelines * 12) + 12, pdfPage.Width.Point, pdfPage.Height.Point), XStringFormats.TopLeft);
			graph.DrawString(lineno.ToString(), font, XBrushes.Black, new XRect(leftMargin + 510, topMargin + (pagelines * 12) + 12, pdfPage.Width.Point, pdfPage.Height.Point), XStringFormats.TopLeft);
		}





		/// <summary>
		/// Column layout for the user grid: image column S, then ID, SELLER, BUYER, E_MAIL, NAME,
		/// PHONE, Company_NAME and ACTIVEuser. Its step 1 sets the 10-point gap and 8-point font
		/// for the whole report, before PGrid measures the columns.
		/// </summary>
		private void GUsersA(int step, DataGridViewRow row)
		{
			rowspace = 10;


			font = new XFont("Arial", 8, XFontStyleEx.Regular);
			pfont = new Font("Arial", 8, FontStyle.Regular);
			// Data columns start 17 points right of leftMargin, past the image column titled "S".
			int lXpos = 17;
			if (step == 1)
			{
				foreach (DataGridViewRow row_00 in ((DataGridView)Gobject).Rows)
				{
					int i = 0;
					// The ID cell is read without a null check, so each row needs a value there;
					// the other cells are read only when non-null.
					s[i] = (row_00.Cells["ID"].Value.ToString().Length > s[i].Length) ? row_00.Cells["ID"].Value.ToString() : s[i]; i++;
					// The i++ after each semicolon runs whether or not the if matched, so every
					// column keeps its own slot: a null E_MAIL still moves i from 3 to 4 and NAME
					// lands in slot 4. The flag columns store a fixed placeholder, so their width
					// is the placeholder plus rowspace.
					if (row_00.Cells["SELLER"].Value != null) s[i] = " Y"; i++;
					if (row_00.Cells["BUYER"].Value != null) s[i] = " Y"; i++;
					if (row_00.Cells["E_MAIL"].Value != null) s[i] = (row_00.Cells["E_MAIL"].Value.ToString().Length > s[i].Length) ? row_00.Cells["E_MAIL"].Value.ToString() : s[i]; i++;
					if (row_00.Cells["NAME"].Value != null) s[i] = (row_00.Cells["NAME"].Value.ToString().Length > s[i].Length) ? row_00.Cells["NAME"].Value.ToString() : s[i]; i++;
					if (row_00.Cells["PHONE"].Value != null) s[i] = (row_00.Cells["PHONE"].Value.ToString().Length > s[i].Length) ? row_00.Cells["PHONE"].Value.ToString() : s[i]; i++;
					if (row_00.Cells["Company_NAME"].Value != null) s[i] = (row_00.Cells["Company_NAME"].Value.ToString().Length > s[i].Length) ? row_00.Cells["Company_NAME"].Value.ToString() : s[i]; i++;
					if (row_00.Cells["ACTIVEuser"].Value != null) s[i] = "    Y";
				}
			}
			else if (step == 2)
			{
				// pos collects l[inc++], so each title sits at the sum of the widths before it:
				// with l[0] = 52 and l[1] = 35, "  ID" is at 57, "SE." at 109 and "BU." at 144.
				int inc = 0;
				int pos = 0;
				graph.DrawString("S", font, XBrushes.Black, new XRect(leftMargin, topMargin + lineInc, pdfPage.Width.Point, pdfPage.Height.Point), XStringFormats.TopLeft);
				graph.DrawString("  ID", font, XBrushes.Black, new XRect(leftMargin + lXpos, topMargin + lineInc, pdfPage.Width.Point, pdfPage.Height.Point), XStringFormats.TopLeft); pos += l[inc++];
				graph.DrawString("SE.", font, XBrushes.Black, new XRect(leftMargin + lXpos + pos, topMargin + lineInc, pdfPage.Width.Point, pdfPage.Height.Point), XStringFormats.TopLeft); pos += l[inc++];
				graph.DrawString("BU.", font, XBrushes.Black, new XRect(leftMargin + lXpos + pos, topMargin + lineInc, pdfPage.Width.Point, pdfPage.Height.Point), XStringFormats.TopLeft); pos += l[inc++];
				graph.DrawString("E_MAIL", font, XBrushes.Black, new XRect(leftMargin + lXpos + pos, topMargin + lineInc, pdfPage.Width.Point, pdfPage.Height.Point), XStringFormats.TopLeft); pos += l[inc++];
				graph.DrawString("NAME", font, XBrushes.Black, new XRect(leftMargin + lXpos + pos, topMargin + lineInc, pdfPage.Width.Point, pdfPage.Height.Point), XStringFormats.TopLeft); pos += l[inc++];
				graph.DrawString("PHONE", font, XBrushes.Black, new XRect(leftMargin + lXpos + pos, topMargin + lineInc, pdfPage.Width.Point, pdfPage.Height.Point), XStringFormats.TopLeft); pos += l[inc++];
				graph.DrawString("Company_NAME", font, XBrushes.Black, new XRect(leftMargin + lXpos + pos, topMargin + lineInc, pdfPage.Width.Point, pdfPage.Height.Point), XStringFormats.TopLeft); pos += l[inc++];
				graph.DrawString("ACT", font, XBrushes.Black, new XRect(leftMargin + lXpos + pos, topMargin + lineInc, pdfPage.Width.Point, pdfPage.Height.Point), XStringFormats.TopLeft); pos += l[inc++];
			}
			else if (step == 3)
			{
				sImage = PdfImg.FromImage(new Util_State().GetPictureState(row.Cells["S"].Value.ToString()));
				int inc = 0;
				int spos = 0;
				// The image column takes the S cell only when it holds a Bitmap; it is drawn one
				// point below the row top, scaled to half its pixel width in both directions.
				if (row.Cells["S"].Value.GetType().Name.Equals("Bitmap"))
				{
					sImage = PdfImg.FromImage((Bitmap)row.Cells["S"].Value);
					graph.DrawImage(sImage, leftMargin, topMargin + 1 + lineInc, sImage.PixelWidth * 0.5, sImage.PixelWidth * 0.5);

				}
				// spos repeats the pos sums from step 2, so each value lines up under its title;
				// the ID gets a leading space to match the "  ID" title.
				graph.DrawString(" " + row.Cells["ID"].Value.ToString(), font, XBrushes.Black, new XRect(leftMargin + lXpos, topMargin + lineInc, pdfPage.Width.Point, pdfPage.Height.Point), XStringFormats.TopLeft); spos += l[inc++];
				// An empty cell draws N. A cell that is not Boolean draws nothing, and
				// its column still advances, because the spos += is outside the if.
				if (row.Cells["SELLER"].Value == null || row.Cells["SELLER"].Value.GetType().Name.Equals("Boolean"))
					graph.DrawString((row.Cells["SELLER"].Value == null || !(bool)row.Cells["SELLER"].Value) ? " N" : " Y", font, XBrushes.Black, new XRect(leftMargin + lXpos + spos, topMargin + lineInc, pdfPage.Width.Point, pdfPage.Height.Point), XStringFormats.TopLeft); spos += l[inc++];

				if (row.Cells["BUYER"].Value == null || row.Cells["BUYER"].Value.GetType().Name.Equals("Boolean"))
					graph.DrawString((row.Cells["BUYER"].Value == null || !(bool)row.Cells["BUYER"].Value) ? " N" : " Y", font, XBrushes.Black, new XRect(leftMargin + lXpos + spos, topMargin + lineInc, pdfPage.Width.Point, pdfPage.Height.Point), XStringFormats.TopLeft); spos += l[inc++];
				// Text cells are drawn only when non-null, but spos still advances, so a missing
				// value leaves a blank rather than shifting later columns left.
				if (row.Cells["E_MAIL"].Value != null) graph.DrawString(row.Cells["E_MAIL"].Value.ToString(), font, XBrushes.Black, new XRect(leftMargin + lXpos + spos, topMargin + lineInc, pdfPage.Width.Point, pdfPage.Height.Point), XStringFormats.TopLeft); spos += l[inc++];
				if (row.Cells["NAME"].Value != null) graph.DrawString(row.Cells["NAME"].Value.ToString(), font, XBrushes.Black, new XRect(leftMargin + lXpos + spos, topMargin + lineInc, pdfPage.Width.Point, pdfPage.Height.Point), XStringFormats.TopLeft); spos += l[inc++];
				if (row.Cells["PHONE"].Value != null) graph.DrawString(row.Cells["PHONE"].Value.ToString(), font, XBrushes.Black, new XRect(leftMargin + lXpos + spos, topMargin + lineInc, pdfPage.Width.Point, pdfPage.Height.Point), XStringFormats.TopLeft); spos += l[inc++];
				if (row.Cells["Company_NAME"].Value != null) graph.DrawString(row.Cells["Company_NAME"].Value.ToString(), font, XBrushes.Black, new XRect(leftMargin + lXpos + spos, topMargin + lineInc, pdfPage.Width.Point, pdfPage.Height.Point), XStringFormats.TopLeft); spos += l[inc++];
				if (row.Cells["ACTIVEuser"].Value == null || row.Cells["ACTIVEuser"].Value.GetType().Name.Equals("Boolean"))
					graph.DrawString((row.Cells["ACTIVEuser"].Value == null || !(bool)row.Cells["ACTIVEuser"].Value) ? "   N" : "   Y", font, XBrushes.Black, new XRect(leftMargin + lXpos + spos, topMargin + lineInc, pdfPage.Width.Point, pdfPage.Height.Point), XStringFormats.TopLeft); spos += l[inc++];
			}
		}




		/// <summary>
		/// Column layout for the admin wine inquiry grid, with grid-specific cell names such as
		/// ID00, RO, V00, VARIETY0, ORIGIN0, CURRENCY2, PRICE0, ALCOHOL0, ACTIVE, PUBLIC and the
		/// image cell S00. Every call switches the fonts to 8 points, so steps 2 and 3 draw in the
		/// same size as step 1 measured.
		/// </summary>
		private void GInquiriesA(int step, DataGridViewRow row)
		{
			font = new XFont("Arial", 8, XFontStyleEx.Regular);
			pfont = new Font("Arial", 8, FontStyle.Regular);
			// Data columns start 15 points right of leftMargin, past the image column titled "S".
			int lXpos = 15;
			if (step == 1)
			{
				foreach (DataGridViewRow row_02 in ((DataGridView)Gobject).Rows)
				{
					int i = 0;
					// Same slot scheme as the user grid: ID00 is read without a null check, other
					// cells only when non-null, and i advances either way; the ACTIVE and PUBLIC
					// slots hold fixed placeholders.
					s[i] = (row_02.Cells["ID00"].Value.ToString().Length > s[i].Length) ? row_02.Cells["ID00"].Value.ToString() : s[i]; i++;
					if (row_02.Cells["RO"].Value != null) s[i] = (row_02.Cells["RO"].Value.ToString().Length > s[i].Length) ? row_02.Cells["RO"].Value.ToString() : s[i]; i++;
					if (row_02.Cells["V00"].Value != null) s[i] = (row_02.Cells["V00"].Value.ToString().Length > s[i].Length) ? row_02.Cells["V00"].Value.ToString() : s[i]; i++;
					if (row_02.Cells["VARIETY0"].Value != null) s[i] = (row_02.Cells["VARIETY0"].Value.ToString().Length > s[i].Length) ? row_02.Cells["VARIETY0"].Value.ToString() : s[i]; i++;
					if (row_02.Cells["ORIGIN0"].Value != null) s[i] = (row_02.Cells["ORIGIN0"].Value.ToString().Length > s[i].Length) ? row_02.Cells["ORIGIN0"].Value.ToString() : s[i]; i++;
					if (row_02.Cells["CURRENCY2"].Value != null) s[i] = (row_02.Cells["CURRENCY2"].Value.ToString().Length > s[i].Length) ? row_02.Cells["CURRENCY2"].Value.ToString() : s[i]; i++;
					if (row_02.Cells["PRICE0"].Value != null) s[i] = (row_02.Cells["PRICE0"].Value.ToString().Length > s[i].Length) ? row_02.Cells["PRICE0"].Value.ToString() : s[i]; i++;
					if (row_02.Cells["ACTIVE"].Value != null) s[i] = "    Y"; i++;
					if (row_02.Cells["PUBLIC"].Value != null) s[i] = "";
				}
			}
			else if (step == 2)
			{
				int pos = 0;
				int inc = 0;
				graph.DrawString("S", font, XBrushes.Black, new XRect(leftMargin, topMargin + lineInc, pdfPage.Width.Point, pdfPage.Height.Point), XStringFormats.TopLeft);
				// Each title adds the width of its own slot to pos before the next one is placed,
				// so the titles follow the slot order from step 1.
				graph.DrawString("ID", font, XBrushes.Black, new XRect(leftMargin + lXpos, topMargin + lineInc, pdfPage.Width.Point, pdfPage.Height.Point), XStringFormats.TopLeft); pos += l[inc++];
				graph.DrawString("RO", font, XBrushes.Black, new XRect(leftMargin + lXpos + pos, topMargin + lineInc, pdfPage.Width.Point, pdfPage.Height.Point), XStringFormats.TopLeft); pos += l[inc++];
				graph.DrawString("VAL.", font, XBrushes.Black, new XRect(leftMargin + lXpos + pos, topMargin + lineInc, pdfPage.Width.Point, pdfPage.Height.Point), XStringFormats.TopLeft); pos += l[inc++];
				graph.DrawString("VARIETY", font, XBrushes.Black, new XRect(leftMargin + lXpos + pos, topMargin + lineInc, pdfPage.Width.Point, pdfPage.Height.Point), XStringFormats.TopLeft); pos += l[inc++];
				graph.DrawString("ORIGIN", font, XBrushes.Black, new XRect(leftMargin + lXpos + pos, topMargin + lineInc, pdfPage.Width.Point, pdfPage.Height.Point), XStringFormats.TopLeft); pos += l[inc++];
				graph.DrawString("CURR.", font, XBrushes.Black, new XRect(leftMargin + lXpos + pos, topMargin + lineInc, pdfPage.Width.Point, pdfPage.Height.Point), XStringFormats.TopLeft); pos += l[inc++];
				graph.DrawString("PRICE", font, XBrushes.Black, new XRect(leftMargin + lXpos + pos, topMargin + lineInc, pdfPage.Width.Point, pdfPage.Height.Point), XStringFormats.TopLeft); pos += l[inc++];
				graph.DrawString("ALC.%", font, XBrushes.Black, new XRect(leftMargin + lXpos + pos, topMargin + lineInc, pdfPage.Width.Point, pdfPage.Height.Point), XStringFormats.TopLeft); pos += l[inc++];
				graph.DrawString("ACT", font, XBrushes.Black, new XRect(leftMargin + lXpos + pos, topMargin + lineInc, pdfPage.Width.Point, pdfPage.Height.Point), XStringFormats.TopLeft); pos += l[inc++];
				graph.DrawString("PUB", font, XBrushes.Black, new XRect(leftMargin + lXpos + pos, topMargin + lineInc, pdfPage.Width.Point, pdfPage.Height.Point), XStringFormats.TopLeft); pos += l[inc++];
			}
			else if (step == 3)
			{
				int spos = 0;
				int inc = 0;
				// GetType is called on S00 directly, so that cell must hold a value in every row;
				// only a Bitmap is drawn.
				if (row.Cells["S00"].Value.GetType().Name.Equals("Bitmap"))
				{
					sImage = PdfImg.FromImage((Bitmap)row.Cells["S00"].Value);
					graph.DrawImage(sImage, leftMargin, topMargin + 1 + lineInc, sImage.PixelWidth * 0.5, sImage.PixelWidth * 0.5);
				}
				// ID00 is drawn unconditionally, matching step 1, which also assumes a value in
				// every row.
				graph.DrawString(row.Cells["ID00"].Value.ToString(), font, XBrushes.Black, new XRect(leftMargin + lXpos, topMargin + lineInc, pdfPage.Width.Point, pdfPage.Height.Point), XStringFormats.TopLeft); spos += l[inc++];
				if (row.Cells["RO"].Value != null) graph.DrawString(row.Cells["RO"].Value.ToString(), font, XBrushes.Black, new XRect(leftMargin + lXpos + spos, topMargin + lineInc, pdfPage.Width.Point, pdfPage.Height.Point), XStringFormats.TopLeft); spos += l[inc++];
				if (row.Cells["V00"].Value != null) graph.DrawString(row.Cells["V00"].Value.ToString(), font, XBrushes.Black, new XRect(leftMargin + lXpos + spos, topMargin + lineInc, pdfPage.Width.Point, pdfPage.Height.Point), XStringFormats.TopLeft); spos += l[inc++];
				if (row.Cells["VARIETY0"].Value != null) graph.DrawString(row.Cells["VARIETY0"].Value.ToString(), font, XBrushes.Black, new XRect(leftMargin + lXpos + spos, topMargin + lineInc, pdfPage.Width.Point, pdfPage.Height.Point), XStringFormats.TopLeft); spos += l[inc++];
				if (row.Cells["ORIGIN0"].Value != null) graph.DrawString(row.Cells["ORIGIN0"].Value.ToString(), font, XBrushes.Black, new XRect(leftMargin + lXpos + spos, topMargin + lineInc, pdfPage.Width.Point, pdfPage.Height.Point), XStringFormats.TopLeft); spos += l[inc++];
				if (row.Cells["CURRENCY2"].Value != null) graph.DrawString(row.Cells["CURRENCY2"].Value.ToString(), font, XBrushes.Black, new XRect(leftMargin + lXpos + spos, topMargin + lineInc, pdfPage.Width.Point, pdfPage.Height.Point), XStringFormats.TopLeft); spos += l[inc++];
				if (row.Cells["PRICE0"].Value != null) graph.DrawString(row.Cells["PRICE0"].Value.ToString(), font, XBrushes.Black, new XRect(leftMargin + lXpos + spos, topMargin + lineInc, pdfPage.Width.Point, pdfPage.Height.Point), XStringFormats.TopLeft); spos += l[inc++];
				if (row.Cells["ALCOHOL0"].Value != null) graph.DrawString(row.Cells["ALCOHOL0"].Value.ToString(), font, XBrushes.Black, new XRect(leftMargin + lXpos + spos, topMargin + lineInc, pdfPage.Width.Point, pdfPage.Height.Point), XStringFormats.TopLeft); spos += l[inc++];
				// The flags print "   Y" or "   N" for ACTIVE and " Y" or " N" for PUBLIC, padded
				// to sit under "ACT" and "PUB"; a null cell counts as N.
				if (row.Cells["ACTIVE"].Value == null || row.Cells["ACTIVE"].Value.GetType().Name.Equals("Boolean"))
					graph.DrawString((row.Cells["ACTIVE"].Value == null || !(bool)row.Cells["ACTIVE"].Value) ? "   N" : "   Y", font, XBrushes.Black, new XRect(leftMargin + lXpos + spos, topMargin + lineInc, pdfPage.Width.Point, pdfPage.Height.Point), XStringFormats.TopLeft); spos += l[inc++];
				if (row.Cells["PUBLIC"].Value == null || row.Cells["PUBLIC"].Value.GetType().Name.Equals("Boolean"))
					graph.DrawString((row.Cells["PUBLIC"].Value == null || !(bool)row.Cells["PUBLIC"].Value) ? " N" : " Y", font, XBrushes.Black, new XRect(leftMargin + lXpos + spos, topMargin + lineInc, pdfPage.Width.Point, pdfPage.Height.Point), XStringFormats.TopLeft); spos += l[inc++];

			}
		}



		/// <summary>
		/// Column layout for the admin concentrate offer grid, with cells ID03, RO03, V03,
		/// PACKAGING3, ORIGIN3, CURRENCY1, PRICE3, PRODUCT3, ACTIVE3, PUBLIC03 and image cell S03.
		/// It follows the same three-step pattern and 8-point font as the admin wine inquiry
		/// layout.
		/// </summary>
		private void GOffersCA(int step, DataGridViewRow row)
		{
			font = new XFont("Arial", 8, XFontStyleEx.Regular);
			pfont = new Font("Arial", 8, FontStyle.Regular);
			int lXpos = 15;
			if (step == 1)
			{
				foreach (DataGridViewRow row_07 in ((DataGridView)Gobject).Rows)
				{
					int i = 0;
					// ID03 must hold a value in every row; the other cells fill their slot only
					// when non-null, and i advances regardless so PRODUCT3 always lands in slot 7.
					s[i] = (row_07.Cells["ID03"].Value.ToString().Length > s[i].Length) ? row_07.Cells["ID03"].Value.ToString() : s[i]; i++;
					if (row_07.Cells["RO03"].Value != null) s[i] = (row_07.Cells["RO03"].Value.ToString().Length > s[i].Length) ? row_07.Cells["RO03"].Value.ToString() : s[i]; i++;
					if (row_07.Cells["V03"].Value != null) s[i] = (row_07.Cells["V03"].Value.ToString().Length > s[i].Length) ? row_07.Cells["V03"].Value.ToString() : s[i]; i++;
					if (row_07.Cells["PACKAGING3"].Value != null) s[i] = (row_07.Cells["PACKAGING3"].Value.ToString().Length > s[i].Length) ? row_07.Cells["PACKAGING3"].Value.ToString() : s[i]; i++;
					if (row_07.Cells["ORIGIN3"].Value != null) s[i] = (row_07.Cells["ORIGIN3"].Value.ToString().Length > s[i].Length) ? row_07.Cells["ORIGIN3"].Value.ToString() : s[i]; i++;
					if (row_07.Cells["CURRENCY1"].Value != null) s[i] = (row_07.Cells["CURRENCY1"].Value.ToString().Length > s[i].Length) ? row_07.Cells["CURRENCY1"].Value.ToString() : s[i]; i++;
					if (row_07.Cells["PRICE3"].Value != null) s[i] = (row_07.Cells["PRICE3"].Value.ToString().Length > s[i].Length) ? row_07.Cells["PRICE3"].Value.ToString() : s[i]; i++;
					if (row_07.Cells["PRODUCT3"].Value != null) s[i] = (row_07.Cells["PRODUCT3"].Value.ToString().Length > s[i].Length) ? row_07.Cells["PRODUCT3"].Value.ToString() : s[i]; i++;
					if (row_07.Cells["ACTIVE3"].Value != null) s[i] = "    Y"; i++;
					if (row_07.Cells["PUBLIC03"].Value != null) s[i] = "";
				}
			}
			else if (step == 2)
			{
				int pos = 0;
				int inc = 0;
				graph.DrawString("S", font, XBrushes.Black, new XRect(leftMargin, topMargin + lineInc, pdfPage.Width.Point, pdfPage.Height.Point), XStringFormats.TopLeft);
				// Titles are placed by running sums of l, so "PCKAGING" starts where the V03 slot
				// ends, e.g. at 55 + l[0] + l[1] + l[2].
				graph.DrawString("ID", font, XBrushes.Black, new XRect(leftMargin + lXpos, topMargin + lineInc, pdfPage.Width.Point, pdfPage.Height.Point), XStringFormats.TopLeft); pos += l[inc++];
				graph.DrawString("RO", font, XBrushes.Black, new XRect(leftMargin + lXpos + pos, topMargin + lineInc, pdfPage.Width.Point, pdfPage.Height.Point), XStringFormats.TopLeft); pos += l[inc++];
				graph.DrawString("VAL.", font, XBrushes.Black, new XRect(leftMargin + lXpos + pos, topMargin + lineInc, pdfPage.Width.Point, pdfPage.Height.Point), XStringFormats.TopLeft); pos += l[inc++];
				graph.DrawString("PCKAGING", font, XBrushes.Black, new XRect(leftMargin + lXpos + pos, topMargin + lineInc, pdfPage.Width.Point, pdfPage.Height.Point), XStringFormats.TopLeft); pos += l[inc++];
				graph.DrawString("ORIGIN", font, XBrushes.Black, new XRect(leftMargin + lXpos + pos, topMargin + lineInc, pdfPage.Width.Point, pdfPage.Height.Point), XStringFormats.TopLeft); pos += l[inc++];
				graph.DrawString("CURR.", font, XBrushes.Black, new XRect(leftMargin + lXpos + pos, topMargin + lineInc, pdfPage.Width.Point, pdfPage.Height.Point), XStringFormats.TopLeft); pos += l[inc++];
				graph.DrawString("PRICE", font, XBrushes.Black, new XRect(leftMargin + lXpos + pos, topMargin + lineInc, pdfPage.Width.Point, pdfPage.Height.Point), XStringFormats.TopLeft); pos += l[inc++];
				graph.DrawString("PRODUCT", font, XBrushes.Black, new XRect(leftMargin + lXpos + pos, topMargin + lineInc, pdfPage.Width.Point, pdfPage.Height.Point), XStringFormats.TopLeft); pos += l[inc++];
				graph.DrawString("ACT", font, XBrushes.Black, new XRect(leftMargin + lXpos + pos, topMargin + lineInc, pdfPage.Width.Point, pdfPage.Height.Point), XStringFormats.TopLeft); pos += l[inc++];
				graph.DrawString("PUB", font, XBrushes.Black, new XRect(leftMargin + lXpos + pos, topMargin + lineInc, pdfPage.Width.Point, pdfPage.Height.Point), XStringFormats.TopLeft); pos += l[inc++];
			}
			else if (step == 3)
			{
				int spos = 0;
				int inc = 0;
				// S03 must hold a value in every row because GetType is called on it; a Bitmap is
				// drawn at half its pixel width on each side.
				if (row.Cells["S03"].Value.GetType().Name.Equals("Bitmap"))
				{
					sImage = PdfImg.FromImage((Bitmap)row.Cells["S03"].Value);
					graph.DrawImage(sImage, leftMargin, topMargin + 1 + lineInc, sImage.PixelWidth * 0.5, sImage.PixelWidth * 0.5);
				}
				graph.DrawString(row.Cells["ID03"].Value.ToString(), font, XBrushes.Black, new XRect(leftMargin + lXpos, topMargin + lineInc, pdfPage.Width.Point, pdfPage.Height.Point), XStringFormats.TopLeft); spos += l[inc++];
				if (row.Cells["RO03"].Value != null) graph.DrawString(row.Cells["RO03"].Value.ToString(), font, XBrushes.Black, new XRect(leftMargin + lXpos + spos, topMargin + lineInc, pdfPage.Width.Point, pdfPage.Height.Point), XStringFormats.TopLeft); spos += l[inc++];
				if (row.Cells["V03"].Value != null) graph.DrawString(row.Cells["V03"].Value.ToString(), font, XBrushes.Black, new XRect(leftMargin + lXpos + spos, topMargin + lineInc, pdfPage.Width.Point, pdfPage.Height.Point), XStringFormats.TopLeft); spos += l[inc++];
				if (row.Cells["PACKAGING3"].Value != null) graph.DrawString(row.Cells["PACKAGING3"].Value.ToString(), font, XBrushes.Black, new XRect(leftMargin + lXpos + spos, topMargin + lineInc, pdfPage.Width.Point, pdfPage.Height.Point), XStringFormats.TopLeft); spos += l[inc++];
				if (row.Cells["ORIGIN3"].Value != null) graph.DrawString(row.Cells["ORIGIN3"].Value.ToString(), font, XBrushes.Black, new XRect(leftMargin + lXpos + spos, topMargin + lineInc, pdfPage.Width.Point, pdfPage.Height.Point), XStringFormats.TopLeft); spos += l[inc++];
				if (row.Cells["CURRENCY1"].Value != null) graph.DrawString(row.Cells["CURRENCY1"].Value.ToString(), font, XBrushes.Black, new XRect(leftMargin + lXpos + spos, topMargin + lineInc, pdfPage.Width.Point, pdfPage.Height.Point), XStringFormats.TopLeft); spos += l[inc++];
				if (row.Cells["PRICE3"].Value != null) graph.DrawString(row.Cells["PRICE3"].Value.ToString(), font, XBrushes.Black, new XRect(leftMargin + lXpos + spos, topMargin + lineInc, pdfPage.Width.Point, pdfPage.Height.Point), XStringFormats.TopLeft); spos += l[inc++];
				if (row.Cells["PRODUCT3"].Value != null) graph.DrawString(row.Cells["PRODUCT3"].Value.ToString(), font, XBrushes.Black, new XRect(leftMargin + lXpos + spos, topMargin + lineInc, pdfPage.Width.Point, pdfPage.Height.Point), XStringFormats.TopLeft); spos += l[inc++];
				// A null flag cell prints N, a true Boolean prints Y, and spos advances in every
				// case so PUBLIC03 stays under "PUB".
				if (row.Cells["ACTIVE3"].Value == null || row.Cells["ACTIVE3"].Value.GetType().Name.Equals("Boolean"))
					graph.DrawString((row.Cells["ACTIVE3"].Value == null || !(bool)row.Cells["ACTIVE3"].Value) ? "   N" : "   Y", font, XBrushes.Black, new XRect(leftMargin + lXpos + spos, topMargin + lineInc, pdfPage.Width.Point, pdfPage.Height.Point), XStringFormats.TopLeft); spos += l[inc++];
				if (row.Cells["PUBLIC03"].Value == null || row.Cells["PUBLIC03"].Value.GetType().Name.Equals("Boolean"))
					graph.DrawString((row.Cells["PUBLIC03"].Value == null || !(bool)row.Cells["PUBLIC03"].Value) ? " N" : " Y", font, XBrushes.Black, new XRect(leftMargin + lXpos + spos, topMargin + lineInc, pdfPage.Width.Point, pdfPage.Height.Point), XStringFormats.TopLeft); spos += l[inc++];
			}
		}




		/// <summary>
		/// Column layout for the admin wine offer grid, with cells ID02, RO02, V02, VARIETY2,
		/// ORIGIN2, CURRENCY0, PRICE2, ALCOHOL2, ACTIVE2, PUBLIC02 and image cell S02, drawn in
		/// 8-point Arial like the other admin layouts.
		/// </summary>
		private void GOffersA(int step, DataGridViewRow row)
		{
			font = new XFont("Arial", 8, XFontStyleEx.Regular);
			pfont = new Font("Arial", 8, FontStyle.Regular);
			int lXpos = 15;
			if (step == 1)
			{
				foreach (DataGridViewRow row_01 in ((DataGridView)Gobject).Rows)
				{
					int i = 0;
					// ID02 is read without a null check; the other cells fill their slot only when
					// non-null, with i advancing in every case.
					s[i] = (row_01.Cells["ID02"].Value.ToString().Length > s[i].Length) ? row_01.Cells["ID02"].Value.ToString() : s[i]; i++;
					if (row_01.Cells["RO02"].Value != null) s[i] = (row_01.Cells["RO02"].Value.ToString().Length > s[i].Length) ? row_01.Cells["RO02"].Value.ToString() : s[i]; i++;
					if (row_01.Cells["V02"].Value != null) s[i] = (row_01.Cells["V02"].Value.ToString().Length > s[i].Length) ? row_01.Cells["V02"].Value.ToString() : s[i]; i++;
					if (row_01.Cells["VARIETY2"].Value != null) s[i] = (row_01.Cells["VARIETY2"].Value.ToString().Length > s[i].Length) ? row_01.Cells["VARIETY2"].Value.ToString() : s[i]; i++;
					if (row_01.Cells["ORIGIN2"].Value != null) s[i] = (row_01.Cells["ORIGIN2"].Value.ToString().Length > s[i].Length) ? row_01.Cells["ORIGIN2"].Value.ToString() : s[i]; i++;
					if (row_01.Cells["CURRENCY0"].Value != null) s[i] = (row_01.Cells["CURRENCY0"].Value.ToString().Length > s[i].Length) ? row_01.Cells["CURRENCY0"].Value.ToString() : s[i]; i++;
					if (row_01.Cells["PRICE2"].Value != null) s[i] = (row_01.Cells["PRICE2"].Value.ToString().Length > s[i].Length) ? row_01.Cells["PRICE2"].Value.ToString() : s[i]; i++;
					if (row_01.Cells["ACTIVE2"].Value != null) s[i] = "    Y"; i++;
					if (row_01.Cells["PUBLIC02"].Value != null) s[i] = "";
				}
			}
			else if (step == 2)
			{
				int pos = 0;
				int inc = 0;
				graph.DrawString("S", font, XBrushes.Black, new XRect(leftMargin, topMargin + lineInc, pdfPage.Width.Point, pdfPage.Height.Point), XStringFormats.TopLeft);
				// "ID" sits at 40 + 15 = 55 points and each later title moves right by the width
				// of the slot before it.
				graph.DrawString("ID", font, XBrushes.Black, new XRect(leftMargin + lXpos, topMargin + lineInc, pdfPage.Width.Point, pdfPage.Height.Point), XStringFormats.TopLeft); pos += l[inc++];
				graph.DrawString("RO", font, XBrushes.Black, new XRect(leftMargin + lXpos + pos, topMargin + lineInc, pdfPage.Width.Point, pdfPage.Height.Point), XStringFormats.TopLeft); pos += l[inc++];
				graph.DrawString("VAL.", font, XBrushes.Black, new XRect(leftMargin + lXpos + pos, topMargin + lineInc, pdfPage.Width.Point, pdfPage.Height.Point), XStringFormats.TopLeft); pos += l[inc++];
				graph.DrawString("VARIETY", font, XBrushes.Black, new XRect(leftMargin + lXpos + pos, topMargin + lineInc, pdfPage.Width.Point, pdfPage.Height.Point), XStringFormats.TopLeft); pos += l[inc++];
				graph.DrawString("ORIGIN", font, XBrushes.Black, new XRect(leftMargin + lXpos + pos, topMargin + lineInc, pdfPage.Width.Point, pdfPage.Height.Point), XStringFormats.TopLeft); pos += l[inc++];
				graph.DrawString("CURR.", font, XBrushes.Black, new XRect(leftMargin + lXpos + pos, topMargin + lineInc, pdfPage.Width.Point, pdfPage.Height.Point), XStringFormats.TopLeft); pos += l[inc++];
				graph.DrawString("PRICE", font, XBrushes.Black, new XRect(leftMargin + lXpos + pos, topMargin + lineInc, pdfPage.Width.Point, pdfPage.Height.Point), XStringFormats.TopLeft); pos += l[inc++];
				graph.DrawString("ALC.%", font, XBrushes.Black, new XRect(leftMargin + lXpos + pos, topMargin + lineInc, pdfPage.Width.Point, pdfPage.Height.Point), XStringFormats.TopLeft); pos += l[inc++];
				graph.DrawString("ACT", font, XBrushes.Black, new XRect(leftMargin + lXpos + pos, topMargin + lineInc, pdfPage.Width.Point, pdfPage.Height.Point), XStringFormats.TopLeft); pos += l[inc++];
				graph.DrawString("PUB", font, XBrushes.Black, new XRect(leftMargin + lXpos + pos, topMargin + lineInc, pdfPage.Width.Point, pdfPage.Height.Point), XStringFormats.TopLeft); pos += l[inc++];
			}
			else if (step == 3)
			{
				int spos = 0;
				int inc = 0;
				// S02 must hold a value in every row; only a Bitmap is drawn in the image column.
				if (row.Cells["S02"].Value.GetType().Name.Equals("Bitmap"))
				{
					sImage = PdfImg.FromImage((Bitmap)row.Cells["S02"].Value);
					graph.DrawImage(sImage, leftMargin, topMargin + 1 + lineInc, sImage.PixelWidth * 0.5, sImage.PixelWidth * 0.5);
				}
				graph.DrawString(row.Cells["ID02"].Value.ToString(), font, XBrushes.Black, new XRect(leftMargin + lXpos, topMargin + lineInc, pdfPage.Width.Point, pdfPage.Height.Point), XStringFormats.TopLeft); spos += l[inc++];
				if (row.Cells["RO02"].Value != null) graph.DrawString(row.Cells["RO02"].Value.ToString(), font, XBrushes.Black, new XRect(leftMargin + lXpos + spos, topMargin + lineInc, pdfPage.Width.Point, pdfPage.Height.Point), XStringFormats.TopLeft); spos += l[inc++];
				if (row.Cells["V02"].Value != null) graph.DrawString(row.Cells["V02"].Value.ToString(), font, XBrushes.Black, new XRect(leftMargin + lXpos + spos, topMargin + lineInc, pdfPage.Width.Point, pdfPage.Height.Point), XStringFormats.TopLeft); spos += l[inc++];
				if (row.Cells["VARIETY2"].Value != null) graph.DrawString(row.Cells["VARIETY2"].Value.ToString(), font, XBrushes.Black, new XRect(leftMargin + lXpos + spos, topMargin + lineInc, pdfPage.Width.Point, pdfPage.Height.Point), XStringFormats.TopLeft); spos += l[inc++];
				if (row.Cells["ORIGIN2"].Value != null) graph.DrawString(row.Cells["ORIGIN2"].Value.ToString(), font, XBrushes.Black, new XRect(leftMargin + lXpos + spos, topMargin + lineInc, pdfPage.Width.Point, pdfPage.Height.Point), XStringFormats.TopLeft); spos += l[inc++];
				if (row.Cells["CURRENCY0"].Value != null) graph.DrawString(row.Cells["CURRENCY0"].Value.ToString(), font, XBrushes.Black, new XRect(leftMargin + lXpos + spos, topMargin + lineInc, pdfPage.Width.Point, pdfPage.Height.Point), XStringFormats.TopLeft); spos += l[inc++];
				if (row.Cells["PRICE2"].Value != null) graph.DrawString(row.Cells["PRICE2"].Value.ToString(), font, XBrushes.Black, new XRect(leftMargin + lXpos + spos, topMargin + lineInc, pdfPage.Width.Point, pdfPage.Height.Point), XStringFormats.TopLeft); spos += l[inc++];
				if (row.Cells["ALCOHOL2"].Value != null) graph.DrawString(row.Cells["ALCOHOL2"].Value.ToString(), font, XBrushes.Black, new XRect(leftMargin + lXpos + spos, topMargin + lineInc, pdfPage.Width.Point, pdfPage.Height.Point), XStringFormats.TopLeft); spos += l[inc++];
				// The two flags print Y only for a Boolean true, N for null or false, with spaces
				// that centre them under "ACT" and "PUB".
				if (row.Cells["ACTIVE2"].Value == null || row.Cells["ACTIVE2"].Value.GetType().Name.Equals("Boolean"))
					graph.DrawString((row.Cells["ACTIVE2"].Value == null || !(bool)row.Cells["ACTIVE2"].Value) ? "   N" : "   Y", font, XBrushes.Black, new XRect(leftMargin + lXpos + spos, topMargin + lineInc, pdfPage.Width.Point, pdfPage.Height.Point), XStringFormats.TopLeft); spos += l[inc++];
				if (row.Cells["PUBLIC02"].Value == null || row.Cells["PUBLIC02"].Value.GetType().Name.Equals("Boolean"))
					graph.DrawString((row.Cells["PUBLIC02"].Value == null || !(bool)row.Cells["PUBLIC02"].Value) ? " N" : " Y", font, XBrushes.Black, new XRect(leftMargin + lXpos + spos, topMargin + lineInc, pdfPage.Width.Point, pdfPage.Height.Point), XStringFormats.TopLeft); spos += l[inc++];
			}
		}



		/// <summary>
		/// Column layout shared by the white, red, rosé, search and favorite wine offer grids:
		/// picture, ID, V, VARIETY, ORIGIN, CURRENCY, PRICE and ALCOHOL. It reads every cell
		/// without null checks and keeps the 10-point font and 20-point gap set by PGrid; positions
		/// are written as explicit sums of l.
		/// </summary>
		private void GOffersW(int step, DataGridViewRow row)
		{
			int lXpos = 15;
			if (step == 1)
			{
				foreach (DataGridViewRow row_00 in ((DataGridView)Gobject).Rows)
				{
					// ToString is called on each named cell directly, so every one of these cells
					// must hold a value in every row; the seven slots 0 to 6 match the seven text
					// columns.
					s[0] = (row_00.Cells["ID"].Value.ToString().Length > s[0].Length) ? row_00.Cells["ID"].Value.ToString() : s[0];
					s[1] = (row_00.Cells["V"].Value.ToString().Length > s[1].Length) ? row_00.Cells["V"].Value.ToString() : s[1];
					s[2] = (row_00.Cells["VARIETY"].Value.ToString().Length > s[2].Length) ? row_00.Cells["VARIETY"].Value.ToString() : s[2];
					s[3] = (row_00.Cells["ORIGIN"].Value.ToString().Length > s[3].Length) ? row_00.Cells["ORIGIN"].Value.ToString() : s[3];
					s[4] = (row_00.Cells["CURRENCY"].Value.ToString().Length > s[4].Length) ? row_00.Cells["CURRENCY"].Value.ToString() : s[4];
					s[5] = (row_00.Cells["PRICE"].Value.ToString().Length > s[5].Length) ? row_00.Cells["PRICE"].Value.ToString() : s[5];
					s[6] = (row_00.Cells["ALCOHOL"].Value.ToString().Length > s[6].Length) ? row_00.Cells["ALCOHOL"].Value.ToString() : s[6];
				}
			}
			else if (step == 2)
			{
				// "ID" sits at 55 points and each later title adds one more width: with l[0] = 52
				// and l[1] = 40, "VARIETY" starts at 55 + 92 = 147.
				graph.DrawString("S", font, XBrushes.Black, new XRect(leftMargin, topMargin + lineInc, pdfPage.Width.Point, pdfPage.Height.Point), XStringFormats.TopLeft);
				graph.DrawString("ID", font, XBrushes.Black, new XRect(leftMargin + lXpos, topMargin + lineInc, pdfPage.Width.Point, pdfPage.Height.Point), XStringFormats.TopLeft);
				graph.DrawString("VAL.", font, XBrushes.Black, new XRect(leftMargin + lXpos + l[0], topMargin + lineInc, pdfPage.Width.Point, pdfPage.Height.Point), XStringFormats.TopLeft);
				graph.DrawString("VARIETY", font, XBrushes.Black, new XRect(leftMargin + lXpos + l[0] + l[1], topMargin + lineInc, pdfPage.Width.Point, pdfPage.Height.Point), XStringFormats.TopLeft);
				graph.DrawString("ORIGIN", font, XBrushes.Black, new XRect(leftMargin + lXpos + l[0] + l[1] + l[2], topMargin + lineInc, pdfPage.Width.Point, pdfPage.Height.Point), XStringFormats.TopLeft);
				graph.DrawString("CURR.", font, XBrushes.Black, new XRect(leftMargin + lXpos + l[0] + l[1] + l[2] + l[3], topMargin + lineInc, pdfPage.Width.Point, pdfPage.Height.Point), XStringFormats.TopLeft);
				graph.DrawString("PRICE", font, XBrushes.Black, new XRect(leftMargin + lXpos + l[0] + l[1] + l[2] + l[3] + l[4], topMargin + lineInc, pdfPage.Width.Point, pdfPage.Height.Point), XStringFormats.TopLeft);
				graph.DrawString("ALC.%", font, XBrushes.Black, new XRect(leftMargin + lXpos + l[0] + l[1] + l[2] + l[3] + l[4] + l[5], topMargin + lineInc, pdfPage.Width.Point, pdfPage.Height.Point), XStringFormats.TopLeft);
			}
			else if (step == 3)
			{
				// The picture comes from Util_State.GetPictureState with the text of the second
				// cell by position (Cells[1]), not by name, so the grid's column order matters
				// here. It is drawn one point below the row top at half its pixel width on each
				// side.
				sImage = PdfImg.FromImage(new Util_State().GetPictureState(row.Cells[1].Value.ToString()));
				graph.DrawImage(sImage, leftMargin, topMargin + 1 + lineInc, sImage.PixelWidth * 0.5, sImage.PixelWidth * 0.5);
				// Values use the same sums of l as the titles in step 2, so each sits under its
				// title.
				graph.DrawString(row.Cells["ID"].Value.ToString(), font, XBrushes.Black, new XRect(leftMargin + lXpos, topMargin + lineInc, pdfPage.Width.Point, pdfPage.Height.Point), XStringFormats.TopLeft);
				graph.DrawString(row.Cells["V"].Value.ToString(), font, XBrushes.Black, new XRect(leftMargin + lXpos + l[0], topMargin + lineInc, pdfPage.Width.Point, pdfPage.Height.Point), XStringFormats.TopLeft);
				graph.DrawString(row.Cells["VARIETY"].Value.ToString(), font, XBrushes.Black, new XRect(leftMargin + lXpos + l[0] + l[1], topMargin + lineInc, pdfPage.Width.Point, pdfPage.Height.Point), XStringFormats.TopLeft);
				graph.DrawString(row.Cells["ORIGIN"].Value.ToString(), font, XBrushes.Black, new XRect(leftMargin + lXpos + l[0] + l[1] + l[2], topMargin + lineInc, pdfPage.Width.Point, pdfPage.Height.Point), XStringFormats.TopLeft);
				graph.DrawString(row.Cells["CURRENCY"].Value.ToString(), font, XBrushes.Black, new XRect(leftMargin + lXpos + l[0] + l[1] + l[2] + l[3], topMargin + lineInc, pdfPage.Width.Point, pdfPage.Height.Point), XStringFormats.TopLeft);
				graph.DrawString(row.Cells["PRICE"].Value.ToString(), font, XBrushes.Black, new XRect(leftMargin + lXpos + l[0] + l[1] + l[2] + l[3] + l[4], topMargin + lineInc, pdfPage.Width.Point, pdfPage.Height.Point), XStringFormats.TopLeft);
				graph.DrawString(row.Cells["ALCOHOL"].Value.ToString(), font, XBrushes.Black, new XRect(leftMargin + lXpos + l[0] + l[1] + l[2] + l[3] + l[4] + l[5], topMargin + lineInc, pdfPage.Width.Point, pdfPage.Height.Point), XStringFormats.TopLeft);
			}
		}



		/// <summary>
		/// Column layout for the concentrate offer grid: picture, ID, V, ORIGIN, CURRENCY, PRICE
		/// and COLOR, in six measured slots. Like the wine offer layout it reads cells without null
		/// checks and keeps PGrid's 10-point font.
		/// </summary>
		private void GOffersC(int step, DataGridViewRow row)
		{
			int lXpos = 15;
			if (step == 1)
			{
				foreach (DataGridViewRow row_01 in ((DataGridView)Gobject).Rows)
				{
					// Every named cell must hold a value, since ToString is called on it directly;
					// slot k holds the longest text of the k-th text column.
					s[0] = (row_01.Cells["ID"].Value.ToString().Length > s[0].Length) ? row_01.Cells["ID"].Value.ToString() : s[0];
					s[1] = (row_01.Cells["V"].Value.ToString().Length > s[1].Length) ? row_01.Cells["V"].Value.ToString() : s[1];
					s[2] = (row_01.Cells["ORIGIN"].Value.ToString().Length > s[2].Length) ? row_01.Cells["ORIGIN"].Value.ToString() : s[2];
					s[3] = (row_01.Cells["CURRENCY"].Value.ToString().Length > s[3].Length) ? row_01.Cells["CURRENCY"].Value.ToString() : s[3];
					s[4] = (row_01.Cells["PRICE"].Value.ToString().Length > s[4].Length) ? row_01.Cells["PRICE"].Value.ToString() : s[4];
					s[5] = (row_01.Cells["COLOR"].Value.ToString().Length > s[5].Length) ? row_01.Cells["COLOR"].Value.ToString() : s[5];
				}
			}
			else if (step == 2)
			{
				// The titles use the same explicit sums of l as the values in step 3, so both rows
				// share one set of column edges.
				graph.DrawString("S", font, XBrushes.Black, new XRect(leftMargin, topMargin + lineInc, pdfPage.Width.Point, pdfPage.Height.Point), XStringFormats.TopLeft);
				graph.DrawString("ID", font, XBrushes.Black, new XRect(leftMargin + lXpos, topMargin + lineInc, pdfPage.Width.Point, pdfPage.Height.Point), XStringFormats.TopLeft);
				graph.DrawString("VAL.", font, XBrushes.Black, new XRect(leftMargin + lXpos + l[0], topMargin + lineInc, pdfPage.Width.Point, pdfPage.Height.Point), XStringFormats.TopLeft);
				graph.DrawString("ORIGIN", font, XBrushes.Black, new XRect(leftMargin + lXpos + l[0] + l[1], topMargin + lineInc, pdfPage.Width.Point, pdfPage.Height.Point), XStringFormats.TopLeft);
				graph.DrawString("CURR.", font, XBrushes.Black, new XRect(leftMargin + lXpos + l[0] + l[1] + l[2], topMargin + lineInc, pdfPage.Width.Point, pdfPage.Height.Point), XStringFormats.TopLeft);
				graph.DrawString("PRICE", font, XBrushes.Black, new XRect(leftMargin + lXpos + l[0] + l[1] + l[2] + l[3], topMargin + lineInc, pdfPage.Width.Point, pdfPage.Height.Point), XStringFormats.TopLeft);
				graph.DrawString("COLOR", font, XBrushes.Black, new XRect(leftMargin + lXpos + l[0] + l[1] + l[2] + l[3] + l[4], topMargin + lineInc, pdfPage.Width.Point, pdfPage.Height.Point), XStringFormats.TopLeft);
			}
			else if (step == 3)
			{
				// The picture is again chosen from Cells[1] by position and drawn at half its
				// pixel width on each side.
				sImage = PdfImg.FromImage(new Util_State().GetPictureState(row.Cells[1].Value.ToString()));
				graph.DrawImage(sImage, leftMargin, topMargin + 1 + lineInc, sImage.PixelWidth * 0.5, sImage.PixelWidth * 0.5);
				graph.DrawString(row.Cells["ID"].Value.ToString(), font, XBrushes.Black, new XRect(leftMargin + lXpos, topMargin + lineInc, pdfPage.Width.Point, pdfPage.Height.Point), XStringFormats.TopLeft);
				graph.DrawString(row.Cells["V"].Value.ToString(), font, XBrushes.Black, new XRect(leftMargin + lXpos + l[0], topMargin + lineInc, pdfPage.Width.Point, pdfPage.Height.Point), XStringFormats.TopLeft);
				graph.DrawString(row.Cells["ORIGIN"].Value.ToString(), font, XBrushes.Black, new XRect(leftMargin + lXpos + l[0] + l[1], topMargin + lineInc, pdfPage.Width.Point, pdfPage.Height.Point), XStringFormats.TopLeft);
				graph.DrawString(row.Cells["CURRENCY"].Value.ToString(), font, XBrushes.Black, new XRect(leftMargin + lXpos + l[0] + l[1] + l[2], topMargin + lineInc, pdfPage.Width.Point, pdfPage.Height.Point), XStringFormats.TopLeft);
				graph.DrawString(row.Cells["PRICE"].Value.ToString(), font, XBrushes.Black, new XRect(leftMargin + lXpos + l[0] + l[1] + l[2] + l[3], topMargin + lineInc, pdfPage.Width.Point, pdfPage.Height.Point), XStringFormats.TopLeft);
				graph.DrawString(row.Cells["COLOR"].Value.ToString(), font, XBrushes.Black, new XRect(leftMargin + lXpos + l[0] + l[1] + l[2] + l[3] + l[4], topMargin + lineInc, pdfPage.Width.Point, pdfPage.Height.Point), XStringFormats.TopLeft);
			}
		}







		/// <summary>
		/// Column layout for the inquiry grids of all, white, red and rosé wines: picture, ID, V,
		/// VARIETY, ORIGIN, CURRENCY, PRICE, QUANTITY and ALCOHOL, in eight measured slots with
		/// PGrid's 10-point font.
		/// </summary>
		private void GInquiriesW(int step, DataGridViewRow row)
		{
			int lXpos = 15;
			if (step == 1)
			{
				foreach (DataGridViewRow row_02 in ((DataGridView)Gobject).Rows)
				{
					// Eight slots, 0 to 7, are filled without null checks, so every named cell
					// needs a value in every row.
					s[0] = (row_02.Cells["ID"].Value.ToString().Length > s[0].Length) ? row_02.Cells["ID"].Value.ToString() : s[0];
					s[1] = (row_02.Cells["V"].Value.ToString().Length > s[1].Length) ? row_02.Cells["V"].Value.ToString() : s[1];
					s[2] = (row_02.Cells["VARIETY"].Value.ToString().Length > s[2].Length) ? row_02.Cells["VARIETY"].Value.ToString() : s[2];
					s[3] = (row_02.Cells["ORIGIN"].Value.ToString().Length > s[3].Length) ? row_02.Cells["ORIGIN"].Value.ToString() : s[3];
					s[4] = (row_02.Cells["CURRENCY"].Value.ToString().Length > s[4].Length) ? row_02.Cells["CURRENCY"].Value.ToString() : s[4];
					s[5] = (row_02.Cells["PRICE"].Value.ToString().Length > s[5].Length) ? row_02.Cells["PRICE"].Value.ToString() : s[5];
					s[6] = (row_02.Cells["QUANTITY"].Value.ToString().Length > s[6].Length) ? row_02.Cells["QUANTITY"].Value.ToString() : s[6];
					s[7] = (row_02.Cells["ALCOHOL"].Value.ToString().Length > s[7].Length) ? row_02.Cells["ALCOHOL"].Value.ToString() : s[7];
				}
			}
			else if (step == 2)
			{
				// The QUANTITY column is titled "HL" and sits after PRICE, at 55 + l[0] + … +
				// l[5].
				graph.DrawString("S", font, XBrushes.Black, new XRect(leftMargin, topMargin + lineInc, pdfPage.Width.Point, pdfPage.Height.Point), XStringFormats.TopLeft);
				graph.DrawString("ID", font, XBrushes.Black, new XRect(leftMargin + lXpos, topMargin + lineInc, pdfPage.Width.Point, pdfPage.Height.Point), XStringFormats.TopLeft);
				graph.DrawString("VAL.", font, XBrushes.Black, new XRect(leftMargin + lXpos + l[0], topMargin + lineInc, pdfPage.Width.Point, pdfPage.Height.Point), XStringFormats.TopLeft);
				graph.DrawString("VARIETY", font, XBrushes.Black, new XRect(leftMargin + lXpos + l[0] + l[1], topMargin + lineInc, pdfPage.Width.Point, pdfPage.Height.Point), XStringFormats.TopLeft);
				graph.DrawString("ORIGIN", font, XBrushes.Black, new XRect(leftMargin + lXpos + l[0] + l[1] + l[2], topMargin + lineInc, pdfPage.Width.Point, pdfPage.Height.Point), XStringFormats.TopLeft);
				graph.DrawString("CURR.", font, XBrushes.Black, new XRect(leftMargin + lXpos + l[0] + l[1] + l[2] + l[3], topMargin + lineInc, pdfPage.Width.Point, pdfPage.Height.Point), XStringFormats.TopLeft);
				graph.DrawString("PRICE", font, XBrushes.Black, new XRect(leftMargin + lXpos + l[0] + l[1] + l[2] + l[3] + l[4], topMargin + lineInc, pdfPage.Width.Point, pdfPage.Height.Point), XStringFormats.TopLeft);
				graph.DrawString("HL", font, XBrushes.Black, new XRect(leftMargin + lXpos + l[0] + l[1] + l[2] + l[3] + l[4] + l[5], topMargin + lineInc, pdfPage.Width.Point, pdfPage.Height.Point), XStringFormats.TopLeft);
				graph.DrawString("ALC.%", font, XBrushes.Black, new XRect(leftMargin + lXpos + l[0] + l[1] + l[2] + l[3] + l[4] + l[5] + l[6], topMargin + lineInc, pdfPage.Width.Point, pdfPage.Height.Point), XStringFormats.TopLeft);
			}
			else if (step == 3)
			{
				// Same picture rule as the offer layouts: Util_State.GetPictureState on the text
				// of Cells[1], drawn at half pixel width on each side.
				sImage = PdfImg.FromImage(new Util_State().GetPictureState(row.Cells[1].Value.ToString()));
				graph.DrawImage(sImage, leftMargin, topMargin + 1 + lineInc, sImage.PixelWidth * 0.5, sImage.PixelWidth * 0.5);
				graph.DrawString(row.Cells["ID"].Value.ToString(), font, XBrushes.Black, new XRect(leftMargin + lXpos, topMargin + lineInc, pdfPage.Width.Point, pdfPage.Height.Point), XStringFormats.TopLeft);
				graph.DrawString(row.Cells["V"].Value.ToString(), font, XBrushes.Black, new XRect(leftMargin + lXpos + l[0], topMargin + lineInc, pdfPage.Width.Point, pdfPage.Height.Point), XStringFormats.TopLeft);
				graph.DrawString(row.Cells["VARIETY"].Value.ToString(), font, XBrushes.Black, new XRect(leftMargin + lXpos + l[0] + l[1], topMargin + lineInc, pdfPage.Width.Point, pdfPage.Height.Point), XStringFormats.TopLeft);
				graph.DrawString(row.Cells["ORIGIN"].Value.ToString(), font, XBrushes.Black, new XRect(leftMargin + lXpos + l[0] + l[1] + l[2], topMargin + lineInc, pdfPage.Width.Point, pdfPage.Height.Point), XStringFormats.TopLeft);
				graph.DrawString(row.Cells["CURRENCY"].Value.ToString(), font, XBrushes.Black, new XRect(leftMargin + lXpos + l[0] + l[1] + l[2] + l[3], topMargin + lineInc, pdfPage.Width.Point, pdfPage.Height.Point), XStringFormats.TopLeft);
				graph.DrawString(row.Cells["PRICE"].Value.ToString(), font, XBrushes.Black, new XRect(leftMargin + lXpos + l[0] + l[1] + l[2] + l[3] + l[4], topMargin + lineInc, pdfPage.Width.Point, pdfPage.Height.Point), XStringFormats.TopLeft);
				graph.DrawString(row.Cells["QUANTITY"].Value.ToString(), font, XBrushes.Black, new XRect(leftMargin + lXpos + l[0] + l[1] + l[2] + l[3] + l[4] + l[5], topMargin + lineInc, pdfPage.Width.Point, pdfPage.Height.Point), XStringFormats.TopLeft);
				graph.DrawString(row.Cells["ALCOHOL"].Value.ToString(), font, XBrushes.Black, new XRect(leftMargin + lXpos + l[0] + l[1] + l[2] + l[3] + l[4] + l[5] + l[6], topMargin + lineInc, pdfPage.Width.Point, pdfPage.Height.Point), XStringFormats.TopLeft);
			}
		}



		/// <summary>
		/// Column layout for the admin concentrate inquiry grid, with cells ID01, RO1, V01,
		/// PACKAGING1, ORIGIN1, CURRENCY3, PRICE1, PRODUCT1, ACTIVE1, PUBLIC01 and image cell S01,
		/// in 8-point Arial like the other admin layouts.
		/// </summary>
		private void GInquiriesCA(int step, DataGridViewRow row)
		{
			font = new XFont("Arial", 8, XFontStyleEx.Regular);
			pfont = new Font("Arial", 8, FontStyle.Regular);
			int lXpos = 15;
			if (step == 1)
			{
				foreach (DataGridViewRow row_09 in ((DataGridView)Gobject).Rows)
				{
					int i = 0;
					// ID01 must hold a value in every row; other cells are recorded only when
					// non-null, and i advances either way so each keeps its slot.
					s[i] = (row_09.Cells["ID01"].Value.ToString().Length > s[i].Length) ? row_09.Cells["ID01"].Value.ToString() : s[i]; i++;
					if (row_09.Cells["RO1"].Value != null) s[i] = (row_09.Cells["RO1"].Value.ToString().Length > s[i].Length) ? row_09.Cells["RO1"].Value.ToString() : s[i]; i++;
					if (row_09.Cells["V01"].Value != null) s[i] = (row_09.Cells["V01"].Value.ToString().Length > s[i].Length) ? row_09.Cells["V01"].Value.ToString() : s[i]; i++;
					if (row_09.Cells["PACKAGING1"].Value != null) s[i] = (row_09.Cells["PACKAGING1"].Value.ToString().Length > s[i].Length) ? row_09.Cells["PACKAGING1"].Value.ToString() : s[i]; i++;
					if (row_09.Cells["ORIGIN1"].Value != null) s[i] = (row_09.Cells["ORIGIN1"].Value.ToString().Length > s[i].Length) ? row_09.Cells["ORIGIN1"].Value.ToString() : s[i]; i++;
					if (row_09.Cells["CURRENCY3"].Value != null) s[i] = (row_09.Cells["CURRENCY3"].Value.ToString().Length > s[i].Length) ? row_09.Cells["CURRENCY3"].Value.ToString() : s[i]; i++;
					if (row_09.Cells["PRICE1"].Value != null) s[i] = (row_09.Cells["PRICE1"].Value.ToString().Length > s[i].Length) ? row_09.Cells["PRICE1"].Value.ToString() : s[i]; i++;
					if (row_09.Cells["PRODUCT1"].Value != null) s[i] = (row_09.Cells["PRODUCT1"].Value.ToString().Length > s[i].Length) ? row_09.Cells["PRODUCT1"].Value.ToString() : s[i]; i++;
					if (row_09.Cells["ACTIVE1"].Value != null) s[i] = "    Y"; i++;
					if (row_09.Cells["PUBLIC01"].Value != null) s[i] = "";
				}
			}
			else if (step == 2)
			{
				int pos = 0;
				int inc = 0;
				graph.DrawString("S", font, XBrushes.Black, new XRect(leftMargin, topMargin + lineInc, pdfPage.Width.Point, pdfPage.Height.Point), XStringFormats.TopLeft);
				// Titles are placed at running sums of l; "PCKAG." is the shorter title used in
				// this layout for the packaging column.
				graph.DrawString("ID", font, XBrushes.Black, new XRect(leftMargin + lXpos, topMargin + lineInc, pdfPage.Width.Point, pdfPage.Height.Point), XStringFormats.TopLeft); pos += l[inc++];
				graph.DrawString("RO", font, XBrushes.Black, new XRect(leftMargin + lXpos + pos, topMargin + lineInc, pdfPage.Width.Point, pdfPage.Height.Point), XStringFormats.TopLeft); pos += l[inc++];
				graph.DrawString("VAL.", font, XBrushes.Black, new XRect(leftMargin + lXpos + pos, topMargin + lineInc, pdfPage.Width.Point, pdfPage.Height.Point), XStringFormats.TopLeft); pos += l[inc++];
				graph.DrawString("PCKAG.", font, XBrushes.Black, new XRect(leftMargin + lXpos + pos, topMargin + lineInc, pdfPage.Width.Point, pdfPage.Height.Point), XStringFormats.TopLeft); pos += l[inc++];
				graph.DrawString("ORIGIN", font, XBrushes.Black, new XRect(leftMargin + lXpos + pos, topMargin + lineInc, pdfPage.Width.Point, pdfPage.Height.Point), XStringFormats.TopLeft); pos += l[inc++];
				graph.DrawString("CURR.", font, XBrushes.Black, new XRect(leftMargin + lXpos + pos, topMargin + lineInc, pdfPage.Width.Point, pdfPage.Height.Point), XStringFormats.TopLeft); pos += l[inc++];
				graph.DrawString("PRICE", font, XBrushes.Black, new XRect(leftMargin + lXpos + pos, topMargin + lineInc, pdfPage.Width.Point, pdfPage.Height.Point), XStringFormats.TopLeft); pos += l[inc++];
				graph.DrawString("PRODUCT", font, XBrushes.Black, new XRect(leftMargin + lXpos + pos, topMargin + lineInc, pdfPage.Width.Point, pdfPage.Height.Point), XStringFormats.TopLeft); pos += l[inc++];
				graph.DrawString("ACT", font, XBrushes.Black, new XRect(leftMargin + lXpos + pos, topMargin + lineInc, pdfPage.Width.Point, pdfPage.Height.Point), XStringFormats.TopLeft); pos += l[inc++];
				graph.DrawString("PUB", font, XBrushes.Black, new XRect(leftMargin + lXpos + pos, topMargin + lineInc, pdfPage.Width.Point, pdfPage.Height.Point), XStringFormats.TopLeft); pos += l[inc++];
			}
			else if (step == 3)
			{
				int spos = 0;
				int inc = 0;
				// S01 is read through GetType, so it needs a value in every row; only a Bitmap is
				// drawn.
				if (row.Cells["S01"].Value.GetType().Name.Equals("Bitmap"))
				{
					sImage = PdfImg.FromImage((Bitmap)row.Cells["S01"].Value);
					graph.DrawImage(sImage, leftMargin, topMargin + 1 + lineInc, sImage.PixelWidth * 0.5, sImage.PixelWidth * 0.5);
				}
				graph.DrawString(row.Cells["ID01"].Value.ToString(), font, XBrushes.Black, new XRect(leftMargin + lXpos, topMargin + lineInc, pdfPage.Width.Point, pdfPage.Height.Point), XStringFormats.TopLeft); spos += l[inc++];
				if (row.Cells["RO1"].Value != null) graph.DrawString(row.Cells["RO1"].Value.ToString(), font, XBrushes.Black, new XRect(leftMargin + lXpos + spos, topMargin + lineInc, pdfPage.Width.Point, pdfPage.Height.Point), XStringFormats.TopLeft); spos += l[inc++];
				if (row.Cells["V01"].Value != null) graph.DrawString(row.Cells["V01"].Value.ToString(), font, XBrushes.Black, new XRect(leftMargin + lXpos + spos, topMargin + lineInc, pdfPage.Width.Point, pdfPage.Height.Point), XStringFormats.TopLeft); spos += l[inc++];
				if (row.Cells["PACKAGING1"].Value != null) graph.DrawString(row.Cells["PACKAGING1"].Value.ToString(), font, XBrushes.Black, new XRect(leftMargin + lXpos + spos, topMargin + lineInc, pdfPage.Width.Point, pdfPage.Height.Point), XStringFormats.TopLeft); spos += l[inc++];
				if (row.Cells["ORIGIN1"].Value != null) graph.DrawString(row.Cells["ORIGIN1"].Value.ToString(), font, XBrushes.Black, new XRect(leftMargin + lXpos + spos, topMargin + lineInc, pdfPage.Width.Point, pdfPage.Height.Point), XStringFormats.TopLeft); spos += l[inc++];
				if (row.Cells["CURRENCY3"].Value != null) graph.DrawString(row.Cells["CURRENCY3"].Value.ToString(), font, XBrushes.Black, new XRect(leftMargin + lXpos + spos, topMargin + lineInc, pdfPage.Width.Point, pdfPage.Height.Point), XStringFormats.TopLeft); spos += l[inc++];
				if (row.Cells["PRICE1"].Value != null) graph.DrawString(row.Cells["PRICE1"].Value.ToString(), font, XBrushes.Black, new XRect(leftMargin + lXpos + spos, topMargin + lineInc, pdfPage.Width.Point, pdfPage.Height.Point), XStringFormats.TopLeft); spos += l[inc++];
				if (row.Cells["PRODUCT1"].Value != null) graph.DrawString(row.Cells["PRODUCT1"].Value.ToString(), font, XBrushes.Black, new XRect(leftMargin + lXpos + spos, topMargin + lineInc, pdfPage.Width.Point, pdfPage.Height.Point), XStringFormats.TopLeft); spos += l[inc++];
				// ACTIVE1 and PUBLIC01 print Y only for a Boolean true and N for null or false.
				if (row.Cells["ACTIVE1"].Value == null || row.Cells["ACTIVE1"].Value.GetType().Name.Equals("Boolean"))
					graph.DrawString((row.Cells["ACTIVE1"].Value == null || !(bool)row.Cells["ACTIVE1"].Value) ? "   N" : "   Y", font, XBrushes.Black, new XRect(leftMargin + lXpos + spos, topMargin + lineInc, pdfPage.Width.Point, pdfPage.Height.Point), XStringFormats.TopLeft); spos += l[inc++];
				if (row.Cells["PUBLIC01"].Value == null || row.Cells["PUBLIC01"].Value.GetType().Name.Equals("Boolean"))
					graph.DrawString((row.Cells["PUBLIC01"].Value == null || !(bool)row.Cells["PUBLIC01"].Value) ? " N" : " Y", font, XBrushes.Black, new XRect(leftMargin + lXpos + spos, topMargin + lineInc, pdfPage.Width.Point, pdfPage.Height.Point), XStringFormats.TopLeft); spos += l[inc++];

			}
		}



		/// <summary>
		/// Column layout for the concentrate inquiry grid, with the same six columns and rules as
		/// the concentrate offer layout: picture, ID, V, ORIGIN, CURRENCY, PRICE and COLOR, no null
		/// checks.
		/// </summary>
		private void GInquiriesC(int step, DataGridViewRow row)
		{
			int lXpos = 15;
			if (step == 1)
			{
				foreach (DataGridViewRow row_04 in ((DataGridView)Gobject).Rows)
				{
					// Every named cell must hold a value; six slots, 0 to 5, are filled.
					s[0] = (row_04.Cells["ID"].Value.ToString().Length > s[0].Length) ? row_04.Cells["ID"].Value.ToString() : s[0];
					s[1] = (row_04.Cells["V"].Value.ToString().Length > s[1].Length) ? row_04.Cells["V"].Value.ToString() : s[1];
					s[2] = (row_04.Cells["ORIGIN"].Value.ToString().Length > s[2].Length) ? row_04.Cells["ORIGIN"].Value.ToString() : s[2];
					s[3] = (row_04.Cells["CURRENCY"].Value.ToString().Length > s[3].Length) ? row_04.Cells["CURRENCY"].Value.ToString() : s[3];
					s[4] = (row_04.Cells["PRICE"].Value.ToString().Length > s[4].Length) ? row_04.Cells["PRICE"].Value.ToString() : s[4];
					s[5] = (row_04.Cells["COLOR"].Value.ToString().Length > s[5].Length) ? row_04.Cells["COLOR"].Value.ToString() : s[5];
				}
			}
			else if (step == 2)
			{
				graph.DrawString("S", font, XBrushes.Black, new XRect(leftMargin, topMargin + lineInc, pdfPage.Width.Point, pdfPage.Height.Point), XStringFormats.TopLeft);
				graph.DrawString("ID", font, XBrushes.Black, new XRect(leftMargin + lXpos, topMargin + lineInc, pdfPage.Width.Point, pdfPage.Height.Point), XStringFormats.TopLeft);
				graph.DrawString("VAL.", font, XBrushes.Black, new XRect(leftMargin + lXpos + l[0], topMargin + lineInc, pdfPage.Width.Point, pdfPage.Height.Point), XStringFormats.TopLeft);
				graph.DrawString("ORIGIN", font, XBrushes.Black, new XRect(leftMargin + lXpos + l[0] + l[1], topMargin + lineInc, pdfPage.Width.Point, pdfPage.Height.Point), XStringFormats.TopLeft);
				graph.DrawString("CURR.", font, XBrushes.Black, new XRect(leftMargin + lXpos + l[0] + l[1] + l[2], topMargin + lineInc, pdfPage.Width.Point, pdfPage.Height.Point), XStringFormats.TopLeft);
				graph.DrawString("PRICE", font, XBrushes.Black, new XRect(leftMargin + lXpos + l[0] + l[1] + l[2] + l[3], topMargin + lineInc, pdfPage.Width.Point, pdfPage.Height.Point), XStringFormats.TopLeft);
				graph.DrawString("COLOR", font, XBrushes.Black, new XRect(leftMargin + lXpos + l[0] + l[1] + l[2] + l[3] + l[4], topMargin + lineInc, pdfPage.Width.Point, pdfPage.Height.Point), XStringFormats.TopLeft);
			}
			else if (step == 3)
			{
				// The picture is chosen from the text of Cells[1] by position and drawn at half
				// its pixel width on each side.
				sImage = PdfImg.FromImage(new Util_State().GetPictureState(row.Cells[1].Value.ToString()));
				graph.DrawImage(sImage, leftMargin, topMargin + 1 + lineInc, sImage.PixelWidth * 0.5, sImage.PixelWidth * 0.5);
				graph.DrawString(row.Cells["ID"].Value.ToString(), font, XBrushes.Black, new XRect(leftMargin + lXpos, topMargin + lineInc, pdfPage.Width.Point, pdfPage.Height.Point), XStringFormats.TopLeft);
				graph.DrawString(row.Cells["V"].Value.ToString(), font, XBrushes.Black, new XRect(leftMargin + lXpos + l[0], topMargin + lineInc, pdfPage.Width.Point, pdfPage.Height.Point), XStringFormats.TopLeft);
				graph.DrawString(row.Cells["ORIGIN"].Value.ToString(), font, XBrushes.Black, new XRect(leftMargin + lXpos + l[0] + l[1], topMargin + lineInc, pdfPage.Width.Point, pdfPage.Height.Point), XStringFormats.TopLeft);
				graph.DrawString(row.Cells["CURRENCY"].Value.ToString(), font, XBrushes.Black, new XRect(leftMargin + lXpos + l[0] + l[1] + l[2], topMargin + lineInc, pdfPage.Width.Point, pdfPage.Height.Point), XStringFormats.TopLeft);
				graph.DrawString(row.Cells["PRICE"].Value.ToString(), font, XBrushes.Black, new XRect(leftMargin + lXpos + l[0] + l[1] + l[2] + l[3], topMargin + lineInc, pdfPage.Width.Point, pdfPage.Height.Point), XStringFormats.TopLeft);
				graph.DrawString(row.Cells["COLOR"].Value.ToString(), font, XBrushes.Black, new XRect(leftMargin + lXpos + l[0] + l[1] + l[2] + l[3] + l[4], topMargin + lineInc, pdfPage.Width.Point, pdfPage.Height.Point), XStringFormats.TopLeft);
			}
		}




		/// <summary>
		/// Column layout for the transport offer and inquiry grids: picture, ID, CREATED,
		/// TRANSPORT_TYPE, SOURCE_COUNTRY, DESTINATION_COUNTRY, CURRENCY and PRICE in measured
		/// slots 0 to 6, followed by UNIT, whose own width is not measured.
		/// </summary>
		private void GOffersInqT(int step, DataGridViewRow row)
		{
			int lXpos = 15;
			if (step == 1)
			{
				foreach (DataGridViewRow row_00 in ((DataGridView)Gobject).Rows)
				{
					// Every named cell, including UNIT in step 3, must hold a value in every row,
					// since ToString is called directly.
					s[0] = (row_00.Cells["ID"].Value.ToString().Length > s[0].Length) ? row_00.Cells["ID"].Value.ToString() : s[0];
					s[1] = (row_00.Cells["CREATED"].Value.ToString().Length > s[1].Length) ? row_00.Cells["CREATED"].Value.ToString() : s[1];
					s[2] = (row_00.Cells["TRANSPORT_TYPE"].Value.ToString().Length > s[2].Length) ? row_00.Cells["TRANSPORT_TYPE"].Value.ToString() : s[2];
					s[3] = (row_00.Cells["SOURCE_COUNTRY"].Value.ToString().Length > s[3].Length) ? row_00.Cells["SOURCE_COUNTRY"].Value.ToString() : s[3];
					s[4] = (row_00.Cells["DESTINATION_COUNTRY"].Value.ToString().Length > s[4].Length) ? row_00.Cells["DESTINATION_COUNTRY"].Value.ToString() : s[4];
					s[5] = (row_00.Cells["CURRENCY"].Value.ToString().Length > s[5].Length) ? row_00.Cells["CURRENCY"].Value.ToString() : s[5];
					s[6] = (row_00.Cells["PRICE"].Value.ToString().Length > s[6].Length) ? row_00.Cells["PRICE"].Value.ToString() : s[6];
				}
			}
			else if (step == 2)
			{
				// Titles are placed at explicit sums of l, matching the value positions in step 3.
				graph.DrawString("S", font, XBrushes.Black, new XRect(leftMargin, topMargin + lineInc, pdfPage.Width.Point, pdfPage.Height.Point), XStringFormats.TopLeft);
				graph.DrawString("ID", font, XBrushes.Black, new XRect(leftMargin + lXpos, topMargin + lineInc, pdfPage.Width.Point, pdfPage.Height.Point), XStringFormats.TopLeft);
				graph.DrawString("CREATED.", font, XBrushes.Black, new XRect(leftMargin + lXpos + l[0], topMargin + lineInc, pdfPage.Width.Point, pdfPage.Height.Point), XStringFormats.TopLeft);
				graph.DrawString("TYPE", font, XBrushes.Black, new XRect(leftMargin + lXpos + l[0] + l[1], topMargin + lineInc, pdfPage.Width.Point, pdfPage.Height.Point), XStringFormats.TopLeft);
				graph.DrawString("LO.COUNTRY", font, XBrushes.Black, new XRect(leftMargin + lXpos + l[0] + l[1] + l[2], topMargin + lineInc, pdfPage.Width.Point, pdfPage.Height.Point), XStringFormats.TopLeft);
				graph.DrawString("DE.COUNTRY.", font, XBrushes.Black, new XRect(leftMargin + lXpos + l[0] + l[1] + l[2] + l[3], topMargin + lineInc, pdfPage.Width.Point, pdfPage.Height.Point), XStringFormats.TopLeft);
				graph.DrawString("CURRENCY", font, XBrushes.Black, new XRect(leftMargin + lXpos + l[0] + l[1] + l[2] + l[3] + l[4], topMargin + lineInc, pdfPage.Width.Point, pdfPage.Height.Point), XStringFormats.TopLeft);
				graph.DrawString("PRICE", font, XBrushes.Black, new XRect(leftMargin + lXpos + l[0] + l[1] + l[2] + l[3] + l[4] + l[5], topMargin + lineInc, pdfPage.Width.Point, pdfPage.Height.Point), XStringFormats.TopLeft);
				graph.DrawString("UNIT", font, XBrushes.Black, new XRect(leftMargin + l[0] + l[1] + l[2] + l[3] + l[4] + l[5] + l[6], topMargin + lineInc, pdfPage.Width.Point, pdfPage.Height.Point), XStringFormats.TopLeft);
			}
			else if (step == 3)
			{
				// The picture is chosen from the text of Cells[1] by position and drawn at half
				// its pixel width on each side.
				sImage = PdfImg.FromImage(new Util_State().GetPictureState(row.Cells[1].Value.ToString()));
				graph.DrawImage(sImage, leftMargin, topMargin + 1 + lineInc, sImage.PixelWidth * 0.5, sImage.PixelWidth * 0.5);
				graph.DrawString(row.Cells["ID"].Value.ToString(), font, XBrushes.Black, new XRect(leftMargin + lXpos, topMargin + lineInc, pdfPage.Width.Point, pdfPage.Height.Point), XStringFormats.TopLeft);
				graph.DrawString(row.Cells["CREATED"].Value.ToString(), font, XBrushes.Black, new XRect(leftMargin + lXpos + l[0], topMargin + lineInc, pdfPage.Width.Point, pdfPage.Height.Point), XStringFormats.TopLeft);
				graph.DrawString(row.Cells["TRANSPORT_TYPE"].Value.ToString(), font, XBrushes.Black, new XRect(leftMargin + lXpos + l[0] + l[1], topMargin + lineInc, pdfPage.Width.Point, pdfPage.Height.Point), XStringFormats.TopLeft);
				graph.DrawString(row.Cells["SOURCE_COUNTRY"].Value.ToString(), font, XBrushes.Black, new XRect(leftMargin + lXpos + l[0] + l[1] + l[2], topMargin + lineInc, pdfPage.Width.Point, pdfPage.Height.Point), XStringFormats.TopLeft);
				graph.DrawString(row.Cells["DESTINATION_COUNTRY"].Value.ToString(), font, XBrushes.Black, new XRect(leftMargin + lXpos + l[0] + l[1] + l[2] + l[3], topMargin + lineInc, pdfPage.Width.Point, pdfPage.Height.Point), XStringFormats.TopLeft);
				graph.DrawString(row.Cells["CURRENCY"].Value.ToString(), font, XBrushes.Black, new XRect(leftMargin + lXpos + l[0] + l[1] + l[2] + l[3] + l[4], topMargin + lineInc, pdfPage.Width.Point, pdfPage.Height.Point), XStringFormats.TopLeft);
				graph.DrawString(row.Cells["PRICE"].Value.ToString(), font, XBrushes.Black, new XRect(leftMargin + lXpos + l[0] + l[1] + l[2] + l[3] + l[4] + l[5], topMargin + lineInc, pdfPage.Width.Point, pdfPage.Height.Point), XStringFormats.TopLeft);
				graph.DrawString(row.Cells["UNIT"].Value.ToString(), font, XBrushes.Black, new XRect(leftMargin + l[0] + l[1] + l[2] + l[3] + l[4] + l[5] + l[6], topMargin + lineInc, pdfPage.Width.Point, pdfPage.Height.Point), XStringFormats.TopLeft);
			}
		}




		/// <summary>
		/// Builds a two-column report from Gobject as a List&lt;string[]&gt;: element 0 of each
		/// entry at leftMargin and element 1 150 points to its right, one entry per 12-point line.
		/// Paging works as in PChat, with lineInc, the line counter and the page number reset here
		/// first.
		/// </summary>
		private void PDetail(string lfile)
		{
			pdf = new PdfDocument();
			// The file name is the report type name plus ".pdf", replacing any Fname the caller
			// set.
			Fname = lfile + ".pdf";
			pdfPage = pdf.AddPage();
			graph = XGraphics.FromPdfPage(pdfPage);
			xImage = PdfImg.FromImage((Bitmap)ProgramProp.RSM.GetObject("LogoPdf"));
			font = new XFont("Arial", 10, XFontStyleEx.Regular);
			pfont = new Font("Arial", 10, FontStyle.Regular);

			// The first header is drawn before paging starts, so the page already has its logo and
			// title when the entries are written.
			PrintHeader(lfile);
			SizeF size = new SizeF();
			var graphics = Graphics.FromImage(new Bitmap(1, 1));
			for (int i = 0; i < 9; i++)
			{
				size = graphics.MeasureString(s[i], pfont);
				l[i] = Convert.ToInt32(size.Width) + 4;
			}

			pdf.Info.Title = lfile;
			xImage.Interpolate = false;
			// Restarting lineInc at 1 and adding 12 puts the first entry at 82 + 13 = 95 points.
			lineInc = 1;
			lineInc += 12;
			// The counter starts at 2, so the break follows the entry counted at 60 and the first
			// page holds 59 entries; the extra increment at each break gives later pages 59 as
			// well.
			int i3 = 2;
			lineno = 1;
			// A null or empty list leaves a page with only the header, because the footer is drawn
			// only inside this block.
			if (Gobject != null && ((List<string[]>)Gobject).Count > 0)
			{
				foreach (string[] lFilter_1 in (List<string[]>)Gobject)
				{
					// Each entry needs at least two elements; a shorter array throws
					// IndexOutOfRangeException. Text is not wrapped, so a long label runs under
					// the value at x = 190.
					graph.DrawString(lFilter_1[0], font, XBrushes.Black, new XRect(leftMargin, topMargin + lineInc, pdfPage.Width.Point, pdfPage.Height.Point), XStringFormats.TopLeft);
					graph.DrawString(lFilter_1[1], font, XBrushes.Black, new XRect(leftMargin + 150, topMargin + lineInc, pdfPage.Width.Point, pdfPage.Height.Point), XStringFormats.TopLeft);
					lineInc += 12;
					// Same exact-multiple test as in PChat: the product equals i3 only when i3 is
					// a multiple of pagelines.
					int page = Convert.ToInt32((Decimal)i3 / pagelines);
					if (page * pagelines == i3)
					{
						PrintFooter(lineno);
						pdfPage = pdf.AddPage();
						graph = XGraphics.FromPdfPage(pdfPage);
						xImage.Interpolate = false;
						PrintHeader(lfile);
						lineInc = 12;
						i3++;
						lineno++;
					}
					i3++;
				}
				if (lineInc > 0) PrintFooter(lineno);
				PrintFooter(lineno);
			}
		}

		/// <summary>
		/// Lets the user pick a folder and name, copies the generated file there, and closes; the
		/// prefixed file in the documents folder is left in place.
		/// </summary>
		private void buttonSaveAs_Click(object sender, System.EventArgs e)
		{

			// OverwritePrompt makes the dialog confirm replacing an existing file, which is why
			// the copy below may overwrite; CheckFileExists false allows a new name.
			SaveFileDialog saveFileDialog1 = new SaveFileDialog()
			{
				InitialDirectory = lInitialDirectory,
				Filter = "Pdf files (*.pdf)|*.pdf",
				Title = "PRINT PDF to",
				FileName = textFile.Text,
				OverwritePrompt = true,
				RestoreDirectory = true,
				CheckFileExists = false
			};
			if (saveFileDialog1.ShowDialog() == DialogResult.OK)
			{
				// The controls take the chosen name and folder before the copy, so after a failed
				// copy they still show the choice for a later Save.
				textFile.Text = Path.GetFileName(saveFileDialog1.FileName);
				pathFile.Text = Path.GetDirectoryName(saveFileDialog1.FileName);
				try
				{
					// The source path is rebuilt from lInitialDirectory, Fpref and Tag; the copy
					// is skipped when the chosen target is that same file, since File.Copy throws
					// when source and target are the same.
					if (!(lInitialDirectory + Fpref + (string)textFile.Tag).Equals(pathFile.Text + "\\" + textFile.Text)) File.Copy(lInitialDirectory + Fpref + (string)textFile.Tag, pathFile.Text + "\\" + textFile.Text, true);
					// The form closes only after a successful copy or a skip; on an error the
					// message is shown and the dialog stays open.
					Close();
				}
				catch (Exception ex)
				{
					MessageBox.Show(ex.Message);
				}
			}
		}

		/// <summary>
		/// Passes the full path of the generated file, not the chosen target, to Process.Start and
		/// closes the form; nothing is copied.
		/// </summary>
		private void buttonPreview_Click(object sender, EventArgs e)
		{
			Process.Start(lInitialDirectory + Fpref + (string)textFile.Tag);
			Close();
		}

		/// <summary>
		/// Copies the generated file to the folder in pathFile under the name in textFile, then
		/// closes; with nothing changed, _0Detail_User.pdf in the documents folder becomes
		/// Detail_User.pdf beside it.
		/// </summary>
		private void buttonSave_Click(object sender, EventArgs e)
		{
			try
			{
				// The copy uses overwrite false, so an existing target throws, and the catch below
				// then offers to replace it.
				if (!(lInitialDirectory + Fpref + (string)textFile.Tag).Equals(pathFile.Text + "\\" + textFile.Text)) File.Copy(lInitialDirectory + Fpref + (string)textFile.Tag, pathFile.Text + "\\" + textFile.Text, false);
				Close();
			}
			catch (Exception ex)
			{
				// Only an existing target leads to the replace prompt. Any other failure is
				// shown in a message box and leaves the form open.
				if (File.Exists(pathFile.Text + "\\" + textFile.Text))
				{
					// The question names only the file, not the folder it would replace it in.
					MessageBoxButtons buttons = MessageBoxButtons.YesNo;
					DialogResult dlgf = MessageBox.Show("File " + textFile.Text + " already exists.\n Do you want to replace it?", "Confirm save the file", buttons, MessageBoxIcon.Warning);
					if (dlgf == DialogResult.Yes)
					{
						try
						{
							// After the user agrees, the copy is repeated with overwrite true; a
							// failure here is reported and the form stays open.
							File.Copy(lInitialDirectory + Fpref + (string)textFile.Tag, pathFile.Text + "\\" + textFile.Text, true);
							Close();
						}
						catch (Exception ex2)
						{
							MessageBox.Show(ex2.Message);
						}
					}
				}
				else MessageBox.Show(ex.Message);
			}
		}


		/// <summary>
		/// Disposes the designer container when this is an explicit dispose and the container
		/// exists, then lets the base form release its controls.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.buttonCancel = new System.Windows.Forms.Button();
			this.buttonSave = new System.Windows.Forms.Button();
			this.buttonPreview = new System.Windows.Forms.Button();
			this.textFile = new System.Windows.Forms.TextBox();
			this.buttonSaveAs = new System.Windows.Forms.Button();
			this.pathFile = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// buttonCancel
			// 
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Location = new System.Drawing.Point(347, 159);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(65, 40);
			this.buttonCancel.TabIndex = 84;
			this.buttonCancel.Text = "CANCEL";
			this.buttonCancel.UseVisualStyleBackColor = true;
			// 
			// buttonSave
			// 
			this.buttonSave.Location = new System.Drawing.Point(276, 159);
			this.buttonSave.Name = "buttonSave";
			this.buttonSave.Size = new System.Drawing.Size(65, 40);
			this.buttonSave.TabIndex = 85;
			this.buttonSave.Text = "SAVE";
			this.buttonSave.UseVisualStyleBackColor = true;
			this.buttonSave.Click += new System.EventHandler(this.buttonSave_Click);
			// 
			// buttonPreview
			// 
			this.buttonPreview.Location = new System.Drawing.Point(205, 159);
			this.buttonPreview.Name = "buttonPreview";
			this.buttonPreview.Size = new System.Drawing.Size(65, 40);
			this.buttonPreview.TabIndex = 86;
			this.buttonPreview.Text = "PREVIEW";
			this.buttonPreview.UseVisualStyleBackColor = true;
			this.buttonPreview.Click += new System.EventHandler(this.buttonPreview_Click);
			// 
			// textFile
			// 
			this.textFile.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.textFile.Location = new System.Drawing.Point(57, 79);
			this.textFile.Name = "textFile";
			this.textFile.Size = new System.Drawing.Size(298, 24);
			this.textFile.TabIndex = 87;
			// 
			// buttonSaveAs
			// 
			this.buttonSaveAs.Location = new System.Drawing.Point(352, 78);
			this.buttonSaveAs.Name = "buttonSaveAs";
			this.buttonSaveAs.Size = new System.Drawing.Size(32, 26);
			this.buttonSaveAs.TabIndex = 88;
			this.buttonSaveAs.Text = "...";
			this.buttonSaveAs.UseVisualStyleBackColor = true;
			this.buttonSaveAs.Click += new System.EventHandler(this.buttonSaveAs_Click);
			// 
			// pathFile
			// 
			this.pathFile.AutoSize = true;
			this.pathFile.Location = new System.Drawing.Point(57, 61);
			this.pathFile.Name = "pathFile";
			this.pathFile.Size = new System.Drawing.Size(28, 13);
			this.pathFile.TabIndex = 90;
			this.pathFile.Text = "path";
			// 
			// PdfPrint
			// 
			this.AcceptButton = this.buttonSave;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(434, 220);
			this.Controls.Add(this.pathFile);
			this.Controls.Add(this.buttonSaveAs);
			this.Controls.Add(this.textFile);
			this.Controls.Add(this.buttonPreview);
			this.Controls.Add(this.buttonSave);
			this.Controls.Add(this.buttonCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "PdfPrint";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "PRINT PDF To";
			this.Shown += new System.EventHandler(this.ShowDialog);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
