/*
 * Base request and response types, plus login, device identification, activity and connection-test
 * messages. Every request derives from the abstract ServerRequest. Every response carries a result
 * flag, error details and optional binary data.
 */
using StructuriesObjects;
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Windows.Forms;

namespace QuameLin
{
    public abstract class ServerRequest //vsetky requesty musia byt inherit z abstraktnej triedy
    {
        /// <summary>
        /// No class here overrides it, so every request declared here reports false.
        /// </summary>
        public virtual bool isBinary()
        {
            return false;
        }
    }

    public class ServerResponse //aj response 
    {
        public Boolean result;
        public string error_message;
        public int error_code;
        public string error_exception_code;
        /// <summary>
        /// Null unless a response supplies binary content.
        /// </summary>
        public Byte[] binary_data;
    }

    public class SimpleResponse : ServerResponse //aj response 
    {
    }









//######################### AUTHENTICATION #########################################################




    public class AuthLogin : ServerRequest
    {
        public string email;
        public string password;
        /// <summary>
        /// Same name and type as IdentifyResponse.id_installation.
        /// </summary>
        public int id_installation;
    }

    public class AuthLoginResponse : ServerResponse
    {
        public string session_id;
        public User user;
    }

    // ##################### DEVICE IDENTIFICATION ###########################################
    public class Identify : ServerRequest
    {
        public int client_type;

        public int version_major;
        public int version_minor;
        public int version_bugfix;
        public int version_build;

        public string os;

        public string identify_text;
    }


    public class IdentifyResponse : ServerResponse
    {
        /// <summary>
        /// An int rather than a bool.
        /// </summary>
        public int compatible;
        public string message;
        public int id_installation;
    }





//######################## ACTYVITY ################################
    public class ActivityWrite: ServerRequest
    {
    }
    public class ActivityList: ServerRequest
    {
        public int id_user;
    }

    public class ActivityListResponse : ServerResponse
    {
        /// <summary>
        /// Null unless filled from the response.
        /// </summary>
        public List<Activity> activities;
    }




//####################  TEST CONNECTION  ########################################################

    public class TestConnect : ServerRequest
    {

    }
}
