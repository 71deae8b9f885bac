/*
 * Lets the user change the valid_until date of one stored offer or request, picking among the
 * OfferC, OfferW, RequestC and RequestW types by the OF and CO flags. Callers must set OF, CO and
 * Lid before showing the dialog, because the Shown handler reads them to load the record's JSON
 * and show its date. The calendar limits the choice, and a pick updates the date field. Submitting
 * writes that date into the same loaded object and sends it as an update, but only when connected.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Newtonsoft.Json;

using StructuriesObjects;
using ClientIO;

namespace QuameLin
{
  public partial class Detail_Validity : Form
  {
    /// <summary>
    /// Holds the date to submit, first taken from the loaded record and then from each calendar
    /// pick.
    /// </summary>
    private DateTime valid_until;
    
    /// <summary>
    /// Only one of these four is loaded per dialog, and ButtSubmit_Click writes back to that same
    /// one using the same OF/CO test.
    /// </summary>
    OfferW noferw = null;
    OfferC noferc = null;
    RequestW nrequestw = null;
    RequestC nrequestc = null;

    public Detail_Validity()
    {
      InitializeComponent();
      
      Icon = System.Drawing.Icon.FromHandle(ProgramProp.Icon.GetHicon());
    }

    public string V { get; set; }
    public int Lid { get; set; }
    public bool CO { get; set; }
    public bool OF { get; set; }

    private void Detail_Validity_Shown(object sender, EventArgs e)
    {
      int
        V_ID;


      // The four branches cover every OF/CO combination, so exactly one runs.
      if (OF && CO)
      {
        string o = Util_Tables.GetJson("OfferC", Lid);
        noferc = JsonConvert.DeserializeObject<OfferC>(o);
        valid_until = noferc.valid_until;
      }
      if (OF && !CO)
      {
        string o = Util_Tables.GetJson("OfferW", Lid);
        noferw = JsonConvert.DeserializeObject<OfferW>(o);
        valid_until = noferw.valid_until;
      }

      if (!OF && CO)
      {
        string o = Util_Tables.GetJson("RequestC", Lid);
        nrequestc = JsonConvert.DeserializeObject<RequestC>(o);
        valid_until = nrequestc.valid_until;
      }
      if (!OF && !CO)
      {
        string o = Util_Tables.GetJson("RequestW", Lid);
        nrequestw = JsonConvert.DeserializeObject<RequestW>(o);
        valid_until = nrequestw.valid_until;
      }

      // Convert.ToInt32 gives 0 for a null V and throws on non-numeric text.
      V_ID = Convert.ToInt32(V);
      textvalid_until.Text = valid_until.ToString("dd.MM.yyyy");

      // For example, opening the dialog on 1 March makes 11 March the first selectable day.
      monthCalendarvalid_until.MinDate = DateTime.Today.AddDays(10);
      monthCalendarvalid_until.MaxDate = DateTime.Now.AddDays(Valid_Until.max);
      monthCalendarvalid_until.RemoveAllBoldedDates();
      monthCalendarvalid_until.UpdateBoldedDates();

      // Clamps the initial selection into the calendar's range, while the text box still shows the
      // stored date. A stored date earlier than ten days ahead selects today plus ten, and one
      // past MaxDate selects MaxDate.
      if (DateTime.ParseExact(textvalid_until.Text, "dd.MM.yyyy", null) < DateTime.Now.AddDays(10))
      {
        monthCalendarvalid_until.SelectionStart = DateTime.Now.AddDays(10);
        monthCalendarvalid_until.SelectionEnd = DateTime.Now.AddDays(10);
      }
      else if (DateTime.ParseExact(textvalid_until.Text, "dd.MM.yyyy", null) > monthCalendarvalid_until.MaxDate)
      {
        monthCalendarvalid_until.SelectionStart = monthCalendarvalid_until.MaxDate;
        monthCalendarvalid_until.SelectionEnd = monthCalendarvalid_until.MaxDate;
      }
      else
      {
        monthCalendarvalid_until.SelectionStart = DateTime.ParseExact(textvalid_until.Text, "dd.MM.yyyy", null);
        monthCalendarvalid_until.SelectionEnd = DateTime.ParseExact(textvalid_until.Text, "dd.MM.yyyy", null);
      }

      monthCalendarvalid_until.Tag = "";
      monthCalendarvalid_until.Focus();
    }

    /// <summary>
    /// Despite its name, this holds the time of the previous DateSelected event.
    /// </summary>
    DateTime last_mouse_down = DateTime.Now;
    private void monthCalendarvalid_until_DateSelected(object sender, DateRangeEventArgs e)
    {
      valid_until = monthCalendarvalid_until.SelectionStart;
      textvalid_until.Text = valid_until.ToString("dd.MM.yyyy");

      // Two picks within the system double-click time, such as 500 ms, count as a double click and
      // submit at once.
      if ((DateTime.Now - last_mouse_down).TotalMilliseconds <= SystemInformation.DoubleClickTime)
      {
        ButtSubmit_Click(null, null);
      }

      last_mouse_down = DateTime.Now;
    }

    private void ButtSubmit_Click(object sender, EventArgs e)
    {

      // When offline, the dialog shows a message and stays open, and nothing is changed.
      if (Program.CONNECTED)
      {
        if (OF && CO)
        {

          noferc.valid_until = valid_until;

          {
            C_ObjectUpdate<OfferC> update_OfferC = new C_ObjectUpdate<OfferC>();
            ObjectUpdate ustruct = new ObjectUpdate("OfferC", noferc);
            update_OfferC.ObjectUpdate(ustruct);
          }
        }
        if (OF && !CO)
        {
          noferw.valid_until = valid_until;

          {
            C_ObjectUpdate<OfferW> update_OfferW = new C_ObjectUpdate<OfferW>();
            ObjectUpdate ustruct = new ObjectUpdate("OfferW", noferw);
            update_OfferW.ObjectUpdate(ustruct);
          }
        }

        if (!OF && CO)
        {
          nrequestc.valid_until = valid_until;

          {
            C_ObjectUpdate<RequestC> update_RequestC = new C_ObjectUpdate<RequestC>();
            ObjectUpdate ustruct = new ObjectUpdate("RequestC", nrequestc);
            update_RequestC.ObjectUpdate(ustruct);
          }
        }
        if (!OF && !CO)
        {
          nrequestw.valid_until = valid_until;

          {
            C_ObjectUpdate<RequestW> update_RequestW = new C_ObjectUpdate<RequestW>();
            ObjectUpdate ustruct = new ObjectUpdate("RequestW", nrequestw);
            update_RequestW.ObjectUpdate(ustruct);
          }
        }
      }
      else
      {
        System.Windows.Forms.MessageBox.Show("In offline mode is not supported update");
        return;
      }

      // Closes only after an update has been sent.
      Close();
    }
  }
}
