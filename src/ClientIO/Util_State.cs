/*
 * Turns the flags of offers, requests and users into one-character state codes and maps those
 * codes to icons and tooltip texts. In the Get…State methods "*" marks a recent change the user
 * has not read, and later checks overwrite earlier ones, so "D", "W" and "A" win over "*". The
 * AGet…State methods are a second variant with "#" for offers lacking a Readstate row and a
 * different A/W rule. GetPictureState and GetTootipState then turn a code into the icon and
 * tooltip shown in a grid's status column.
 */
using System.Drawing;
using QuameLin;
using StructuriesObjects;
using ServerIO;
using System;
namespace ClientIO
{
    public class Util_State
    {
        /// <summary>
        /// Unknown codes return null; "" gets the "empty" image from the resources.
        /// </summary>
        public Image GetPictureState(string s)
        {
            if (s == "") return (System.Drawing.Image)ProgramProp.RSM.GetObject("empty");
            else if (s == "*") return (System.Drawing.Image)ProgramProp.RSM.GetObject("noread");
            else if (s == "#") return (System.Drawing.Image)ProgramProp.RSM.GetObject("inoread");
            else if (s == "N") return (System.Drawing.Image)ProgramProp.RSM.GetObject("star_on");
            else if (s == "A") return (System.Drawing.Image)ProgramProp.RSM.GetObject("admin");
            else if (s == "W") return (System.Drawing.Image)ProgramProp.RSM.GetObject("waiting");
            else if (s == "D") return (System.Drawing.Image)ProgramProp.RSM.GetObject("deactiv");
            else if (s == "M") return (System.Drawing.Image)ProgramProp.RSM.GetObject("sendmail");
            else return null;
        }

        /// <summary>
        /// For "A" and "W" the text depends on the session: logged out gives a neutral text,
        /// session name "admin" the admin wording. "", "M" and unknown codes return null.
        /// </summary>
        public string GetTootipState(string s)
        {
            if (s == "*") return "New";
            else if (s == "#") return "Offer not red by the user";
            else if (s == "N") return "star_on";
            else if (s == "A") { if (ServerIO.SessionID.session_name == null) return "action"; else return (ServerIO.SessionID.session_name.Equals("admin")) ? "admin action" : "your action required"; }
            else if (s == "W") { if (ServerIO.SessionID.session_name == null) return "waiting for action"; else return (ServerIO.SessionID.session_name.Equals("admin")) ? "waiting for cliect action" : "waiting for admin action"; }
            else if (s == "D") return "admin deactivated row";
            else return null;
        }

        /// <summary>
        /// Each later assignment overrides: "*" first, then "D" if inactive, "W" if admin_action is
        /// set, "A" for an own offer with correction text and no admin action. "*" needs a change
        /// in the last 7 days, a logged-in user, someone else's offer not updated before the user's
        /// first login, and no read time or a change after it. An own inactive offer with
        /// correction text and no admin action ends as "A".
        /// </summary>
        public string GetOfferWState(DateTime? wr, OfferW ofr)
        {

            string ST= (ofr.exclamation_updated >= DateTime.Now.AddDays(-7) && ServerIO.SessionID.user != null && !ofr.my && !(ofr.updated < ServerIO.SessionID.user.first_login) && (!wr.HasValue || (wr.HasValue && ofr.exclamation_updated > wr.Value))) ? "*" : "";
            ST = (!ofr.active) ? "D" : ST;
            string FC = (ofr.requested_correction == null) ? "" : ofr.requested_correction;
            ST = (ofr.admin_action) ? "W" : ST;
            ST = (!ofr.admin_action && FC != "" && ofr.my) ? "A" : ST;
           
            return ST;
        }
        /// <summary>
        /// Same rules as GetOfferWState, applied to an OfferC.
        /// </summary>
        public string GetOfferCState(DateTime? wr, OfferC ofr)
        {
            string ST= (ofr.exclamation_updated >= DateTime.Now.AddDays(-7) && ServerIO.SessionID.user != null && !ofr.my && !(ofr.updated < ServerIO.SessionID.user.first_login) && (!wr.HasValue || (wr.HasValue && ofr.exclamation_updated > wr.Value))) ? "*" : "";
            ST = (!ofr.active) ? "D" : ST;
            string FC = (ofr.requested_correction == null) ? "" : ofr.requested_correction;
            ST = (ofr.admin_action) ? "W" : ST;
            ST = (!ofr.admin_action && FC != "" && ofr.my) ? "A" : ST ;
       
            return ST;
        }

        /// <summary>
        /// Starts with "#" when the user id is above 0 and no Readstate row of type 1 exists for
        /// that user and offer; 0 or less skips the lookup. Then "D" for an own inactive offer, "W"
        /// for correction text without admin action, and "A" whenever admin_action is set, with or
        /// without correction.
        /// </summary>
        public string AGetOfferWState(int rq_id_user, OfferW ofr) 
        {
            string ST = "";
            if (rq_id_user > 0)
            {
                string s = "";
                s = Util_Tables.GetField(" id FROM Readstate  where id_user = " + rq_id_user + " and type = 1 and offer = 1 and id_objekt = " + ofr.id + ";");
                if (s.Equals("")) ST = "#";
            }
          
            ST = (!ofr.active && ofr.my) ? "D" : ST;
            string FC = (ofr.requested_correction == null) ? "" : ofr.requested_correction;
            ST = (ofr.admin_action && FC == "") ? "A" : ST;
            ST = (!ofr.admin_action && FC != "") ? "W" : ST;
            ST = (ofr.admin_action && FC != "") ? "A" : ST;
           
            return ST;
        }
        /// <summary>
        /// Same as AGetOfferWState, but looks up Readstate type 2.
        /// </summary>
        public string AGetOfferCState(int rqc_id_user, OfferC ofr)
        {
            string ST = "";
            if (rqc_id_user > 0)
            {
                string s = "";
                s = Util_Tables.GetField(" id FROM Readstate  where id_user = " + rqc_id_user + " and type = 2 and offer = 1 and id_objekt = " + ofr.id + ";");
                if (s.Equals("")) ST = "#";
            }
            ST = (!ofr.active && ofr.my) ? "D" : ST;
            string FC = (ofr.requested_correction == null) ? "" : ofr.requested_correction;
            ST = (ofr.admin_action && FC == "") ? "A" : ST;
            ST = (!ofr.admin_action && FC != "") ? "W" : ST;
            ST = (ofr.admin_action && FC != "") ? "A" : ST;
       
            return ST;
        }

        /// <summary>
        /// Same rules as GetOfferWState, applied to a RequestW.
        /// </summary>
        public string GetRequestWState(DateTime? wr, RequestW req)
        {
            string ST = (req.exclamation_updated >= DateTime.Now.AddDays(-7) && ServerIO.SessionID.user != null && !req.my && !(req.updated < ServerIO.SessionID.user.first_login) && (!wr.HasValue || (wr.HasValue && req.exclamation_updated > wr.Value))) ? "*" : "";
            ST = (!req.active) ? "D" : ST;
            string FC = (req.requested_correction == null) ? "" : req.requested_correction;
            ST = (req.admin_action) ? "W" : ST;
            ST = (!req.admin_action && FC != "" && req.my) ? "A" : ST;
            return ST;
        }
        /// <summary>
        /// Same rules again, for a RequestC.
        /// </summary>
        public string GetRequestCState(DateTime? wr, RequestC req)
        {
            string ST = (req.exclamation_updated >= DateTime.Now.AddDays(-7) && ServerIO.SessionID.user != null && !req.my && !(req.updated < ServerIO.SessionID.user.first_login) && (!wr.HasValue || (wr.HasValue && req.exclamation_updated > wr.Value))) ? "*" : "";
            ST = (!req.active) ? "D" : ST;
            string FC = (req.requested_correction == null) ? "" : req.requested_correction;
            ST = (req.admin_action) ? "W" : ST;
            ST = (!req.admin_action && FC != "" && req.my) ? "A" : ST;
            return ST;
        }


        /// <summary>
        /// Like AGetOfferWState without the Readstate lookup, so it never returns "#".
        /// </summary>
        public string AGetRequestWState(int wr, RequestW req)
        {
            string ST = "";
            ST = (!req.active && req.my) ? "D" : ST;
            string FC = (req.requested_correction == null) ? "" : req.requested_correction;
            ST = (req.admin_action && FC == "") ? "A" : ST;
            ST = (!req.admin_action && FC != "") ? "W" : ST;
            ST = (req.admin_action && FC != "") ? "A" : ST;
            return ST;
        }
        /// <summary>
        /// Same rules for a RequestC.
        /// </summary>
        public string AGetRequestCState(int wr, RequestC req)
        {
            string ST = "";
            ST = (!req.active && req.my) ? "D" : ST;
            string FC = (req.requested_correction == null) ? "" : req.requested_correction;
            ST = (req.admin_action && FC == "") ? "A" : ST;
            ST = (!req.admin_action && FC != "") ? "W" : ST;
            ST = (req.admin_action && FC != "") ? "A" : ST;
            return ST;

        }
        /// <summary>
        /// Only wr decides: 1 gives "*", any other value "".
        /// </summary>
        public string GetUserState(int wr, User usr)
        {
            string ST = (wr==1) ? "*" : "";
            return ST;
        }
    }
}
