/*
 * Holds the photo addenda, photograph descriptions and addenda types as three lists, each created
 * empty by the constructor so reads do not return null until a setter replaces one.
 */
using System.Collections.Generic;

namespace Branevik.PhotoManager.Classes {
    public class CAppraisalSettings {
        private List<CAppraisalPhotoAddendum> m_PhotographAddenda;
        private List<string> m_PhotographDescriptions;
        private List<string> m_PhotographTypes;

        public CAppraisalSettings()
        {
            m_PhotographAddenda = new List<CAppraisalPhotoAddendum>();
            m_PhotographDescriptions = new List<string>();
            m_PhotographTypes = new List<string>();
        }

        public List<CAppraisalPhotoAddendum> PhotographAddenda
        {
            get { return m_PhotographAddenda; }
            set { m_PhotographAddenda = value; }
        }

        public List<string> PhotographDescriptions
        {
            get { return m_PhotographDescriptions; }
            set { m_PhotographDescriptions = value; }
        }

        /// <summary>
        /// Exposes the m_PhotographTypes field under the name PhotographAddendaTypes. Each setter
        /// stores the given list reference itself, so null or a shared list can be assigned.
        /// </summary>
        public List<string> PhotographAddendaTypes
        {
            get { return m_PhotographTypes; }
            set { m_PhotographTypes = value; }
        }
    }
}
