/*
 * Tracks the project's custom CSS: the current stylesheet's description, the full list of custom
 * stylesheets, and two lists staged for saving and for deleting, which are excluded from XML. Init
 * makes sure CurrentCssInfo and AllCustomCssInfo are non-null on construction.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Cyvivia.Models
{
	[Serializable()]
	public class Styles
	{
		/// <summary>
		/// Read from the application's resources rather than written as a fixed literal.
		/// </summary>
		[XmlIgnore]
		public static readonly string DefaultStyleName = AppResources.Properties.Resources.Default;

		#region Generated Proptery Getters And Setters For Styles File

		[XmlIgnore]
		public List<FileDescription> CustomCssInfoForSave { get; set; } = new List<FileDescription>();

		[XmlIgnore]
		public List<FileDescription> CustomCssInfoForDelete { get; set; } = new List<FileDescription>();

		#endregion Generated Proptery Getters And Setters For Styles File

		public Styles()
		{
			Init();
		}

		public FileDescription CurrentCssInfo { get; set; }

		public List<FileDescription> AllCustomCssInfo { get; set; }

		private void Init()
		{
			CurrentCssInfo = new FileDescription();
			AllCustomCssInfo = new List<FileDescription>();
		}
	}
}
