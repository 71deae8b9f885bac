/*
 * Sends a login request to the server and copies the outcome into the static SessionID fields that
 * the rest of the client reads. On acceptance it stores the session id, user, e-mail and password.
 * On refusal it clears them and keeps the server's text in error_message. The boolean result only
 * says whether the server answered: it is true for accepted and refused logins alike, and false
 * when a WebException was caught.
 */
using QuameLin;
using System;
using System.Windows.Forms;



namespace ClientIO
{
    public class _Login
    {
        /// <summary>The server's message when it refused the login.</summary>
        public string error_message;

        public Boolean AuthLogin(QuameLin.AuthLogin A)
        {

            ServerIO.ServerIO<AuthLoginResponse> R = new ServerIO.ServerIO<AuthLoginResponse>();


            try
            {
                AuthLoginResponse odpoved = R.sendRequest(A);

                
                //   TRVALE NASTAVIT POLIA
                if (odpoved.result) {

                    ServerIO.SessionID.session_id = odpoved.session_id;
                    ServerIO.SessionID.session_name = A.email;
                    ServerIO.SessionID.session_password = A.password;
                    ServerIO.SessionID.user = odpoved.user;

                    
                }else
                {
                    error_message = odpoved.error_message;
                    ServerIO.SessionID.session_id = null;
                    ServerIO.SessionID.session_name = null;
                    ServerIO.SessionID.session_password = null;

                    ServerIO.SessionID.user = null;

                }
                // Reached in both branches, so callers must check SessionID.session_id or
                // error_message to learn whether the credentials were accepted.
                return true;

            }
            catch (System.Net.WebException exep)
            {
                // Unlike the refused branch, SessionID.user is left as it was.
                ServerIO.SessionID.session_id = null;
                ServerIO.SessionID.session_name = null;
                ServerIO.SessionID.session_password = null;
               

                MessageBox.Show("Offline Mode   " + exep.Message);
                return false;
            }
        }


    }
}
