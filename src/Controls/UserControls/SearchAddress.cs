/*
 * Groups four public string fields for an address; all start null.
 */
using System;


namespace Branevik.PhotoManager.Controls.UserControls
{
    public class SearchAddress
    {
        public String Street;
        public String City; 
        public String State;
        public String Zip;
    }
}
