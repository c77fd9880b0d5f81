/*
 * Records project history as a list of entries, each with a path, a timestamp, a description and
 * its own list of timestamped actions. Neither type carries XmlAttribute marks, so when they are
 * serialized inside the project each property is written as a child element.
 */
using System;
using System.Collections.Generic;

namespace Cyvivia.Models
{
    [Serializable()]
    public class HistoryItem
    {
		#region Generated Proptery Getters And Setters For History

		private string _path;
        public string Path
        {
            get
            {
                return _path;
            }

            set
            {
                _path = value;
            }
        }

        private DateTime _date;
        public DateTime Date
        {
            get
            {
                return _date;
            }

            set
            {
                _date = value;
            }
        }

        private string _descriptrion;
        public string Descriptrion
        {
            get
            {
                return _descriptrion;
            }

            set
            {
                _descriptrion = value;
            }
        }

        private List<HistoryAction> _actionList;
        public List<HistoryAction> ActionList
        {
            get
            {
                return _actionList;
            }

            set
            {
                _actionList = value;
            }
        }

		#endregion Generated Proptery Getters And Setters For History

		/// <summary>
		/// Date takes the construction time, so a deserialized entry first gets the current time
		/// and then the stored value. ActionList starts empty rather than null, so callers can add
		/// to it at once.
		/// </summary>
		public HistoryItem()
        {
            _path = "";
            _date = DateTime.Now;
            _descriptrion = "";
            _actionList = new List<HistoryAction>();
        }
    }

    [Serializable()]
    public class HistoryAction
    {
		#region Generated Proptery Getters And Setters For History Action

		private string _description;
        public string Description
        {
            get
            {
                return _description;
            }

            set
            {
                _description = value;
            }
        }

        DateTime _date;
        public DateTime Date
        {
            get
            {
                return _date;
            }

            set
            {
                _date = value;
            }
        }

		#endregion Generated Proptery Getters And Setters For History Action

		/// <summary>
		/// Follows the same default pattern as HistoryItem: an empty description and the current
		/// time, both replaced by stored values when the entry is loaded.
		/// </summary>
		public HistoryAction()
        {
            _description = "";
            _date = DateTime.Now;
        }
    }

}
