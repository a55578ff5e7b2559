/*
 * Holds an update-check reply: var is a version string, info and url hold escaped text. version
 * parses var on each read and throws on a malformed string; Info and Url unescape Regex escape
 * sequences on each read.
 */
using System;
using System.Text.RegularExpressions;

namespace 华融校对Api
{
    public class Update_Result
    {
        public string var
        {
            get;set;
        } 

        public string info
        {
            get;set;
        } 

        public string url
        {
            get;set; 
        } 

        public Version version
        {
            get
            {
                return Version.Parse(var);
            }
        } 
 
        public string Info
        {
            get
            {
                return Regex.Unescape(info);
            }
        }

        public string Url
        {
            get
            {
                return Regex.Unescape(url);
            }
        }
    }
}
