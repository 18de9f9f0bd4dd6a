using System;
using System.Collections.Generic;
using System.Xml;
using System.Globalization;
using DRAVEVIO.Robotics.Controllers.SystemInfoDomain;

namespace DRAVEVIO.Robotics.Safety
{
	/// <summary>
	/// Low level helper functions to read an XML attribute value.
	/// </summary>
	public abstract class XmlAttributeReader
	{
		/// <summary>
		/// Try to read the string value for the attr from the XML reader.
		/// If no value is existing the default value is returned.
		/// </summary>
		protected string ReadAttributeValue(XmlReader reader, string attr, string defaultValue)
		{

			// An attribute that is present but empty is treated like a missing one, so the default
			// is returned in both cases.
			if (reader.HasAttributes) {
				try {
					string strValue = reader.GetAttribute(attr);
					if (!string.IsNullOrEmpty(strValue)) return strValue;
				}
				catch (Exception exc) {
					// Lookup failures are passed on through the shared exception helper rather
					// than being swallowed. The caller then never receives the default for a
					// broken reader.
					Dcl.ExceptionHelp.ReThrowException(this, "ReadAttributeValue", exc);
				}
			}

			return defaultValue;
		}

		/// <summary>
		/// Try to read the string value for the attr from the XML reader.
		/// </summary>
		protected string ReadAttributeValue(XmlReader reader, string attr)
		{

			// An empty string, not null, is the default here, so callers that test for a missing
			// value must use string.IsNullOrEmpty.
			return ReadAttributeValue(reader, attr, string.Empty);

		}

		/// <summary>
		/// Try to read the integer value for the attr from the XML reader.
		/// If no value is existing the default value is returned.
		/// </summary>
		protected int ReadAttributeValue(XmlReader reader, string attr, int defaultValue)
		{

			if (reader.HasAttributes) {
				try {
					string strValue = reader.GetAttribute(attr);
					// This conversion uses the current culture and accepts only whole numbers. A
					// value such as "30.5" throws a FormatException, which is rethrown below with
					// the attribute name.
					if (!string.IsNullOrEmpty(strValue)) return Convert.ToInt32(strValue); 
				}
				catch (Exception exc) {
					// The attribute name is part of the context text, so a bad value in the file
					// can be traced to its attribute.
					Dcl.ExceptionHelp.ReThrowException(this, "ReadAttributeValue: " + attr, exc);
				}
			}

			return defaultValue;

		}

		/// <summary>
		/// Try to read the double value for the attr from the XML reader.
		/// If no value is existing the default value is returned.
		/// </summary>
		protected double ReadAttributeValue(XmlReader reader, string attr, double defaultValue)
		{

			if (reader.HasAttributes) {
				try {
					string strValue = reader.GetAttribute(attr);
					// The invariant culture makes "30.5" parse as thirty and a half on every
					// machine. Without it, a locale that uses a comma as the decimal separator
					// would misread or reject the value.
					if (!string.IsNullOrEmpty(strValue)) return Convert.ToDouble(strValue, System.Globalization.CultureInfo.InvariantCulture);
				}
				catch (Exception exc) {
					Dcl.ExceptionHelp.ReThrowException(this, "ReadAttributeValue: " + attr, exc);
				}
			}

			return defaultValue;

		}

		/// <summary>
		/// Try to read the decimal value for the attr from the XML reader.
		/// If no value is existing the default value is returned.
		/// </summary>
		protected decimal ReadAttributeValue(XmlReader reader, string attr, decimal defaultValue)
		{

			if (reader.HasAttributes) {
				try {
					string strValue = reader.GetAttribute(attr);
					// This uses the invariant culture for the same reason as the double overload.
					if (!string.IsNullOrEmpty(strValue)) return Convert.ToDecimal(strValue, System.Globalization.CultureInfo.InvariantCulture);
				}
				catch (Exception exc) {
					Dcl.ExceptionHelp.ReThrowException(this, "ReadAttributeValue: " + attr, exc);
				}
			}

			return defaultValue;

		}
		/// <summary>
		/// Try to read the bool value for the attr from the XML reader.
		/// If no value is existing the default value is returned.
		/// </summary>
		protected bool ReadAttributeValue(XmlReader reader, string attr, bool defaultValue)
		{

			if (reader.HasAttributes) {
				try {
					string strValue = reader.GetAttribute(attr);
					// Convert.ToBoolean accepts only "true" or "false" in any letter case. Values
					// like "1" or "yes" throw and are rethrown below.
					if (!string.IsNullOrEmpty(strValue)) return Convert.ToBoolean(strValue);
				}
				catch (Exception exc) {
					Dcl.ExceptionHelp.ReThrowException(this, "ReadAttributeValue: " + attr, exc);
				}
			}

			return defaultValue;

		}


	} // XmlAttributeReader


	/// <summary>
	/// Represents a single $(Commons.SCFolders)/RAPID/SVAR/SAFECFG/safecfg.xml file.
	/// </summary>
	public class SafetyConfiguration : XmlAttributeReader, IDisposable
	{
		// ---------------------------------------------------------------------
		#region Private fields
		/// <summary>
		/// List of safety stop objects.
		/// </summary>
		private List<StopFunction> _stopFunctions;

		/// <summary>
		/// List of safety drive module objects.
		/// </summary>
		private List<DriveModule> _driveModules;

		/// <summary>
		/// Identifies the controller type used.
		/// </summary>
		private SafetyCtrlType _type;

		/// <summary>
		/// This stays null until a SafetyCfg element with a version attribute is found. If the file
		/// has no SafetyCfg element, it remains null and no exception is raised.
		/// </summary>
		private string _configVersion;
		#endregion


		// ---------------------------------------------------------------------
		#region Public properties
		/// <summary>
		/// Returns the list of safety stop functions.
		/// </summary>
		public List<StopFunction> StopFunctions
		{
			get { return _stopFunctions; }
			private set { _stopFunctions = value; }
		}

		/// <summary>
		/// Returns the list of safety drive module configuration objects.
		/// </summary>
		public List<DriveModule> DriveModules
		{
			get { return _driveModules; }
			private set { _driveModules = value; }
		}

		/// <summary>
		/// Returns the controller type where the configuration was read from.
		/// </summary>
		public SafetyCtrlType Type
		{
			get { return _type; }
			private set { _type = value; }
		}

		/// <summary>
		/// Returns the version of the configuration data.
		/// </summary>
		public string ConfigVersion
		{
			get { return _configVersion; }
			private set { _configVersion = value; }
		}
		#endregion


		#region Public methods
		/// <summary>
		/// Initializes a new instance of the <see cref="SafetyConfiguration"/> class.
		/// </summary>
		/// <param name="fileName">The file name of the safety configuration file to read in.</param>
		public SafetyConfiguration(string fileName)
		{
			try {
				// The lists are created before any validation so that Dispose and the getters see
				// empty lists rather than null when construction fails part way.
				DriveModules = new List<DriveModule>(2);
				StopFunctions = new List<StopFunction>(8);
				Type = SafetyCtrlType.None;
				ConfigVersion = null;

				// A null or empty file name is reported as ArgumentNullException in both cases.
				if (string.IsNullOrEmpty(fileName)) {
					throw new ArgumentNullException("fileName");
				}
				if (System.IO.File.Exists(fileName) == false) {
					// Only the bare file name is put in the message, not the full path.
					throw new System.IO.FileNotFoundException(System.IO.Path.GetFileName(fileName));
				}

				// detect the type of the controller we are running on
				if (SystemInfo.IsOptionPresent("SAFEMOVEPRO")) {
					// Pro is tested first, so if both options are installed the type is Pro. If
					// neither is installed, the type stays None and the file is still read.
					Type = SafetyCtrlType.Pro;
				}
				else if (SystemInfo.IsOptionPresent("SAFEMOVEBASIC")) {
					Type = SafetyCtrlType.Basic;
				}

				// open file
				using (System.IO.FileStream fs = new System.IO.FileStream(fileName, System.IO.FileMode.Open, System.IO.FileAccess.Read))
				using (XmlTextReader xmlReader = new XmlTextReader(fs)) {
					// Whitespace nodes are skipped so that the element loops below only meet
					// elements and text.
					xmlReader.WhitespaceHandling = WhitespaceHandling.None;

					// search and start with the SafetyCfg entry
					if (xmlReader.ReadToFollowing("SafetyCfg")) {
						// The subtree reader starts before the SafetyCfg element, so xmlReader is
						// still on that element for the version lookup that follows. The version
						// must be read before subReader.Read is first called.
						XmlReader subReader = xmlReader.ReadSubtree();

						// check version of the stored file
						ConfigVersion = ReadAttributeValue(xmlReader, "version");
						// A SafetyCfg element without a version attribute is rejected as an
						// invalid file.
						if (string.IsNullOrEmpty(ConfigVersion)) {
							// ### HasMessageTxt "WarnApp", "SCWarnXLM" ###
							throw new GeneralException("File not valid: " + System.IO.Path.GetFileName(fileName), "SafetyConfiguration", "SafetyConfiguration", "");
						}
						else if (ConfigVersion.Equals("1.0") == false) {
							// ### HasMessageTxt "WarnApp", "SCWarnXLM" ###
							throw new GeneralException("Configuration file version " + ConfigVersion + " is not supported for: " + System.IO.Path.GetFileName(fileName), "SafetyConfiguration", "SafetyConfiguration", "");
						}

						// loop over xml document
						while (subReader.Read()) {
							// find opening node and add the action
							if (subReader.NodeType == XmlNodeType.Element) {
								// StopFunction node
								switch (subReader.Name) {

									// Each child constructor is handed the same subReader and
									// reads its own subtree. The elements nested inside a drive
									// module or stop function are therefore consumed there and not
									// seen again by this loop.
									case "DriveModuleConfiguration":
										DriveModule driveModule = new DriveModule(subReader);
										DriveModules.Add(driveModule);
										break;

									case "StopFunction":
										StopFunction stopFunc = new StopFunction(subReader);
										StopFunctions.Add(stopFunc);
										break;
								}
							}

						}
					}
					// end of SafetyCfg found
				}
			}
			catch (GeneralException exc) {
				// Both catch blocks pass the exception on in the same way, with this constructor
				// named as the context.
				Dcl.ExceptionHelp.ReThrowException(this, "SafetyConfiguration", exc);
			}
			catch (Exception exc) {
				Dcl.ExceptionHelp.ReThrowException(this, "SafetyConfiguration", exc);
			}
		}
		#endregion


		#region Protected and private methods
		#region IDisposable Members
		/// <summary>
		/// Releases all resources used by this instance.
		/// </summary>
		public void Dispose()
		{
			try {
				// Dispose tests every list for null before use, so calling it a second time does
				// nothing.
				this.ConfigVersion = null;
				if (this.DriveModules != null) {
					for (int i = 0; i < this.DriveModules.Count; i++) {
						this.DriveModules[i].Dispose();
						this.DriveModules[i] = null;
					}
					this.DriveModules.Clear();
					this.DriveModules = null;
				}
			}
			catch (Exception exc) {
				// Errors during disposal are handled here and never propagate to the caller.
				Dcl.ExceptionHelp.HandleException(this, "Dispose", exc);
			}
		}
		#endregion

		
		/// <summary>
		/// This returns null for null or empty input, so Description properties stay null when an
		/// element has no text. Only carriage return, line feed and space are trimmed; tabs are
		/// kept. For example, "\r\n  Zone A \n" becomes "Zone A".
		/// </summary>
		internal static string CleanUpText(string text)
		{
			if (string.IsNullOrEmpty(text) == true) return null;

			// trim the characters.
			return text.Trim(new char[] { '\r', '\n', ' '});
		}
		#endregion
	} // SafetyConfiguration



	/// <summary>
	/// Represents a single AxisPositionSupervision element of the XML document.
	/// </summary>
	public class AxisPositionSupervision : XmlAttributeReader
	{
		#region Private fields
		/// <summary>
		/// The joint Id value of the referenced joint.
		/// </summary>
		private int _id;

		/// <summary>
		/// The ID value of the safe range.
		/// </summary>
		private int _safeRangeId;
		#endregion


		#region Public properties
		/// <summary>
		/// Returns the joint ID value.
		/// </summary>
		public int Id
		{
			get { return _id; }
			private set { _id = value; }
		}
		
		/// <summary>
		/// Returns the safe range ID value.
		/// </summary>
		public int SafeRangeId
		{
			get { return _safeRangeId; }
			private set { _safeRangeId = value; }
		}
		#endregion


		#region Public methods

		/// <summary>
		/// Initializes a new instance of the <see cref="AxisPositionSupervision"/> class.
		/// </summary>
		/// <param name="reader"></param>
		public AxisPositionSupervision(XmlReader reader)
		{
			try {
				// read the attributes
				Id = ReadAttributeValue(reader, "id", 0);
				SafeRangeId = ReadAttributeValue(reader, "safeRangeId", 0);
			}
			catch (Exception exc) {
				Dcl.ExceptionHelp.ReThrowException(this, "AxisPositionSupervision", exc);
			}
		}
		#endregion


		#region Protected and private methods - IDisposable
		public void Dispose()
		{
		}
		#endregion
	} // AxisPositionSupervision



	/// <summary>
	/// Represents a single ToolPositionSupervision element of the XML document.
	/// </summary>
	public class ToolPositionSupervision : XmlAttributeReader
	{
		#region Private fields
		/// <summary>
		/// The ID value of the tool.
		/// </summary>
		private int _id;

		/// <summary>
		/// The ID value of the safe zone.
		/// </summary>
		private int _safeZoneId;
		#endregion


		#region Public properties
		/// <summary>
		/// Returns the tool ID value.
		/// </summary>
		public int Id
		{
			get { return _id; }
			private set { _id = value; }
		}
		
		/// <summary>
		/// Returns the safe zone ID value.
		/// </summary>
		public int SafeZoneId
		{
			get { return _safeZoneId; }
			private set { _safeZoneId = value; }
		}
		#endregion


		#region Public methods
		/// <summary>
		/// Initializes a new instance of the <see cref="ToolPositionSupervision"/> class.
		/// </summary>
		/// <param name="reader"></param>
		public ToolPositionSupervision(XmlReader reader)
		{
			try {
				// read the attributes
				Id = ReadAttributeValue(reader, "id", 0);
				SafeZoneId = ReadAttributeValue(reader, "safeZoneId", 0);
			}
			catch (Exception exc) {
				Dcl.ExceptionHelp.ReThrowException(this, "ToolPositionSupervision", exc);
			}
		}

		#endregion // Public methods



		#region Protected and private methods - IDisposable
		public void Dispose()
		{
		}
		#endregion
	} // ToolPositionSupervision



	/// <summary>
	/// Represents a single SafeZone element of the XML document.
	/// </summary>
	public class SafeZone : XmlAttributeReader
	{
		#region Private fields
		/// <summary>
		/// The name of the safe zone.
		/// </summary>
		private string _name;

		/// <summary>
		/// The ID value of the safe zone.
		/// </summary>
		private int _id;

		/// <summary>
		/// The bottom plane (interpolation surface) distance (in millimeters).
		/// </summary>
		private double _bottom;

		/// <summary>
		/// The top plane (interpolation surface) distance (in millimeters).
		/// </summary>
		private double _top;

		/// <summary>
		/// If there are multiple safe zones active at the same time, define
		/// which speed limit priority they have.
		/// </summary>
		private string _speedLimitPriority;

		/// <summary>
		/// The corner points of the zone polygon, in millimeters and in file order.
		/// </summary>
		private List<Position2D> _points;

		/// <summary>
		/// Optional, additional (human readable) description.
		/// </summary>
		private string _description;
		#endregion


		#region Public properties
		/// <summary>
		/// Gets the name of the safe zone.
		/// </summary>
		public string Name
		{
			get { return _name; }
			private set { _name = value; }
		}

		/// <summary>
		/// Gets the value of the safe zone Id.
		/// </summary>
		public int Id
		{
			get { return _id; }
			private set { _id = value; }
		}

		/// <summary>
		/// Gets the distance of the bottom plane of the safe zone (in millimeters).
		/// </summary>
		public double Bottom
		{
			get { return _bottom; }
			private set { _bottom = value; }
		}

		/// <summary>
		/// Gets the distance of the top plane of the safe zone (in millimeters).
		/// </summary>
		public double Top
		{
			get { return _top; }
			private set { _top = value; }
		}

		/// <summary>
		/// Gets the name of the safe zone speed limit priority.
		/// </summary>
		public string SpeedLimitPriority
		{
			get { return _speedLimitPriority; }
			private set { _speedLimitPriority = value; }
		}

		/// <summary>
		/// Returns a list of speed supervision points that define the polygon (coordinates in millimeters).
		/// </summary>
		public List<Position2D> Points
		{
			get { return _points; }
			private set { _points = value; }
		}

		/// <summary>
		/// Returns the additional description element.
		/// </summary>
		public string Description
		{
			get { return _description; }
			private set { _description = value; }
		}
		#endregion


		#region Public methods
		/// <summary>
		/// Initializes a new instance of the <see cref="SafeZone"/> class.
		/// </summary>
		/// <param name="reader"></param>
		public SafeZone(XmlReader reader)
		{
			try {
				// The capacity of 24 is only an initial size; more points are still accepted.
				Points = new List<Position2D>(24);

				// read the attributes
				Name = ReadAttributeValue(reader, "name");
				Id = ReadAttributeValue(reader, "id", 0);
				// The file stores meters, so a bottom of 0.5 becomes 500 mm. A missing value gives
				// 0 mm.
				Bottom = ReadAttributeValue(reader, "bottom", 0.0) * 1000.0;  // convert from meters to millimeter
				Top = ReadAttributeValue(reader, "top", 0.0) * 1000.0;        // convert from meters to millimeter
				SpeedLimitPriority = ReadAttributeValue(reader, "speedLimitPriority");


				XmlReader subReader = reader.ReadSubtree();

				// loop over xml document
				while (subReader.Read()) {
					if (subReader.NodeType == XmlNodeType.Element) {
						switch (subReader.Name) {

							case "Point":
								Position2D point = new Position2D();
								// The x and y values are scaled from meters to millimeters as
								// well, for example 1.25 becomes 1250.
								point.X = ReadAttributeValue(reader, "x", 0.0) * 1000.0;  // convert from meters to millimeter
								point.Y = ReadAttributeValue(reader, "y", 0.0) * 1000.0;  // convert from meters to millimeter
								Points.Add(point);
								break;

							case "Description":
								// Only the first Description element is kept; later ones are
								// ignored.
								if (Description == null) {
									// ReadString leaves the reader on the end tag, so the loop's
									// next Read moves on to the next sibling.
									Description = SafetyConfiguration.CleanUpText(subReader.ReadString());
								}
								break;

						}
					}
				}

			}
			catch (Exception exc) {
				Dcl.ExceptionHelp.ReThrowException(this, "SafeZone", exc);
			}
		}
		#endregion


		#region Protected and private methods - IDisposable
		public void Dispose()
		{
		}
		#endregion
	} // SafeZone



	/// <summary>
	/// Represents a single SafeRange element of the XML document.
	/// </summary>
	public class SafeRange : XmlAttributeReader
	{
		#region Private fields
		/// <summary>
		/// The name of the safe range.
		/// </summary>
		private string _name;

		/// <summary>
		/// The ID value of the safe range.
		/// </summary>
		private int _id;

		/// <summary>
		/// The axis limits in file order. The capacity of 9 is a starting size, not a maximum.
		/// </summary>
		private List<AxisLimit> _axisLimits;

		/// <summary>
		/// Optional additional description element.
		/// </summary>
		private string _description;
		#endregion


		#region Public properties
		/// <summary>
		/// Gets the name of the safe range.
		/// </summary>
		public string Name
		{
			get { return _name; }
			private set { _name = value; }
		}

		/// <summary>
		/// Gets the Id of the safe range.
		/// </summary>
		public int Id
		{
			get { return _id; }
			private set { _id = value; }
		}

		/// <summary>
		/// A list of axis range values..
		/// </summary>
		public List<AxisLimit> AxisLimits
		{
			get { return _axisLimits; }
			private set { _axisLimits = value; }
		}

		/// <summary>
		/// Returns the description string (may be empty).
		/// </summary>
		public string Description
		{
			get { return _description; }
			private set { _description = value; }
		}
		#endregion


		#region Public methods
		/// <summary>
		/// Initializes a new instance of the <see cref="SafeRange"/> class.
		/// </summary>
		/// <param name="name">Name of the safe range.</param>
		/// <param name="id">The Id number of the safe range.</param>
		/// <param name="limits">List of AxisLimit objects.</param>
		/// <param name="description">Additional description of the safe range.</param>
		public SafeRange(string name, int id, List<AxisLimit> limits, string description)
		{
			try {
				Name = name;
				Id = id;
				// The list is stored as given, without copying, so later changes by the caller
				// show up here.
				AxisLimits = limits;
				Description = description;

			}
			catch (Exception exc) {
				Dcl.ExceptionHelp.ReThrowException(this, "SafeRange", exc);
			}
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="SafeRange"/> class.
		/// </summary>
		/// <param name="reader"></param>
		public SafeRange(XmlReader reader)
		{
			try {
				// The list is created before reading, so AxisLimits is never null after this
				// constructor.
				AxisLimits = new List<AxisLimit>(9);

				// read the attributes
				Name = ReadAttributeValue(reader, "name");
				Id = ReadAttributeValue(reader, "id", 0);

				// start with the subtree
				XmlReader subReader = reader.ReadSubtree();

				// loop over xml document
				while (subReader.Read()) {
					if (subReader.NodeType == XmlNodeType.Element) {
						switch (subReader.Name) {

							case "AxisLimit":
								AxisLimit limit = new AxisLimit(subReader);
								if (limit != null) {
									AxisLimits.Add(limit);
								}
								break;

							case "Description":
								if (Description == null) {
									Description = SafetyConfiguration.CleanUpText(subReader.ReadString());
								}
								break;

						}
					}
				}

			}
			catch (Exception exc) {
				Dcl.ExceptionHelp.ReThrowException(this, "SafeRange", exc);
			}
		}

		#endregion // Public methods



		#region Protected and private methods - IDisposable
		public void Dispose()
		{
		}
		#endregion
	} // SafeRange



	/// <summary>
	/// Represents a single Tool element of the XML document.
	/// </summary>
	/// 
	public class Tool : XmlAttributeReader
	{
		#region Private fields
		/// <summary>
		/// The name of the tool.
		/// </summary>
		private string _name;

		/// <summary>
		/// The ID value of the tool.
		/// </summary>
		private int _id;

		/// <summary>
		/// The name of the activation signal.
		/// </summary>
		private string _activationSignalName;

		/// <summary>
		/// The name of the tool's active status  signal
		/// </summary>
		private StatusFunction _statusFunction;

		/// <summary>
		/// The center point of the tool.
		/// </summary>
		private Position _position;

		/// <summary>
		/// The tool orientation.
		/// </summary>
		private ToolOrientation _orientation;

		/// <summary>
		/// The tool geometry. Each tool may have 1-4 geometry elements.
		/// Allowed types are Sphere, Lozenge and Capsule.
		/// </summary>
		private List<IGeometry> _geometries;

		/// <summary>
		/// The speed supervision points in file order.
		/// </summary>
		private List<Position> _speedSupervisionPoints;

		/// <summary>
		/// Optional additional description element.
		/// </summary>
		private string _description;
		#endregion


		#region Public properties
		/// <summary>
		/// Gets the name of the tool.
		/// </summary>
		public string Name
		{
			get { return _name; }
			private set { _name = value; }
		}

		/// <summary>
		/// Gets the value of the tool Id.
		/// </summary>
		public int Id
		{
			get { return _id; }
			private set { _id = value; }
		}

		/// <summary>
		/// Gets the name of the tools activation signal.
		/// </summary>
		public string ActivationSignal
		{
			get { return _activationSignalName;  }
			private set { _activationSignalName = value;  }
		}

		/// <summary>
		/// Returns the name of the tool's active status signal
		/// </summary>
		public StatusFunction StatusFunction
		{
			get { return _statusFunction; }
			private set { _statusFunction = value; }
		}

		/// <summary>
		/// Gets the tool center point (position coordinates).
		/// </summary>
		public Position CenterPoint
		{
			get { return _position; }
			private set { _position = value; }
		}

		/// <summary>
		/// Returns the tool orientation defition.
		/// </summary>
		public ToolOrientation Orientation
		{
			get { return _orientation; }
			private set { _orientation = value; }
		}

		/// <summary>
		/// Returns the Frame of the tool.
		/// </summary>
		public DRAVEVIO.Robotics.Math.Frame Frame
		{
			// Each read of this property builds a new Frame, so changing the returned object does
			// not affect the tool. Without a TCP or ToolOrientation element, the matching part
			// keeps the Frame defaults.
			get {
				DRAVEVIO.Robotics.Math.Frame config = new DRAVEVIO.Robotics.Math.Frame();

				// position and orientation of tool
				if (this.CenterPoint != null) {
					config.Trans.X = this.CenterPoint.X;
					config.Trans.Y = this.CenterPoint.Y;
					config.Trans.Z = this.CenterPoint.Z;
				}
				if (this.Orientation != null) {
					config.Rot.Q1 = this.Orientation.Orientation.Q1;
					config.Rot.Q2 = this.Orientation.Orientation.Q2;
					config.Rot.Q3 = this.Orientation.Orientation.Q3;
					config.Rot.Q4 = this.Orientation.Orientation.Q4;
				}

				return config;
			}
		}
		
		
		/// <summary>
		/// Returns the list of tool geometry definitions.
		/// </summary>
		public List<IGeometry> Geometries
		{
			get { return _geometries; }
			private set { _geometries = value; }
		}

		/// <summary>
		/// Return the list of speed supervision points.
		/// </summary>
		public List<Position> SpeedSupervisionPoints
		{
			get { return _speedSupervisionPoints; }
			private set { _speedSupervisionPoints = value; }
		}

		/// <summary>
		/// Returns the description string (may be empty).
		/// </summary>
		public string Description
		{
			get { return _description; }
			private set { _description = value; }
		}
		#endregion


		#region Public methods
		/// <summary>
		/// Initializes a new instance of the <see cref="Tool"/> class.
		/// </summary>
		/// <param name="reader"></param>
		public Tool(XmlReader reader)
		{
			try {
				// The capacity of 4 matches the usual number of geometries, but more are still
				// added if present.
				Geometries = new List<IGeometry>(4);
				SpeedSupervisionPoints = new List<Position>(8);

				// read the attributes
				Id = ReadAttributeValue(reader, "id", 0);
				Name = ReadAttributeValue(reader, "name");
				ActivationSignal = ReadAttributeValue(reader, "activationSignal");


				XmlReader subReader = reader.ReadSubtree();

				// loop over xml document
				while (subReader.Read()) {
					if (subReader.NodeType == XmlNodeType.Element) {
						switch (subReader.Name) {

							case "ToolGeometry":
								// geometry based tool element
								IGeometry geometry = null;
								// A ToolGeometry whose type is not sphere, capsule or lozenge
								// produces no object and is left out of Geometries.
								GeometryType type = Geometry.GetGeometryType(subReader);
								if (type == GeometryType.Sphere) {
									geometry = new GeometrySphere(subReader);
								}
								else if (type == GeometryType.Capsule) {
									geometry = new GeometryCapsule(subReader);
								}
								else if (type == GeometryType.Lozenge) {
									geometry = new GeometryLozenge(subReader);
								}

								if (geometry != null) {
									Geometries.Add(geometry);
								}
								break;

							case "TCP": // there shall only be 1
								// Only the first TCP element is used, as with ToolOrientation and
								// StatusFunction below.
								if (CenterPoint == null) {
									CenterPoint = new Position(subReader);
								}
								break;

							case "ToolOrientation": // there shall only be 1
								if (Orientation == null) {
									Orientation = new ToolOrientation(subReader);
								}
								break;

							case "SpeedSupervisionPoint":
								Position point = new Position(subReader);
								if (point != null) {
									SpeedSupervisionPoints.Add(point);
								}
								break;

							case "Description":
								if (Description == null) {
									Description = SafetyConfiguration.CleanUpText(subReader.ReadString());
								}
								break;

							case "StatusFunction":
								if (StatusFunction == null) {
									StatusFunction = new StatusFunction(subReader);
								}
								break;
						}
					}
				}

			}
			catch (Exception exc) {
				Dcl.ExceptionHelp.ReThrowException(this, "Tool", exc);
			}
		}

		#endregion // Public methods



		#region Protected and private methods - IDisposable
		public void Dispose()
		{
		}
		#endregion
	} // Tool



	/// <summary>
	/// Represents a single StatusFunction element of the XML document.
	/// </summary>
	/// 
	public class StatusFunction : XmlAttributeReader
	{
		#region Private fields
		/// <summary>
		/// The name of the status function signal.
		/// </summary>
		private string _name;
		#endregion

		#region Public properties
		/// <summary>
		/// Gets the name of the status function signal.
		/// </summary>
		public string SignalName
		{
			get { return _name;  }
			private set { _name = value;  }
		}
		#endregion

		#region Public methods
		/// <summary>
		/// Initializes a new instance of the <see cref="StatusFunction"/> class.
		/// </summary>
		/// <param name="reader"></param>
		public StatusFunction(XmlReader reader)
		{
			try {
				SignalName = ReadAttributeValue(reader, "signalName");
			}
			catch (Exception exc) {
				Dcl.ExceptionHelp.ReThrowException(this, "StatusFunction", exc);
			}
		}
		#endregion

	} // Tool StatusFunction

	/// <summary>
	/// Represents a single PhysicalInput element of the XML document.
	/// </summary>
	/// 
	public class PhysicalInput : XmlAttributeReader
	{
		#region Private fields
		/// <summary>
		/// The name of the physical input signal.
		/// </summary>
		private string _name;
		#endregion

		#region Public properties
		/// <summary>
		/// Gets the name of the  physical input signal.
		/// </summary>
		public string SignalName
		{
			get { return _name; }
			private set { _name = value; }
		}
		#endregion

		#region Public methods
		/// <summary>
		/// Initializes a new instance of the <see cref="PhysicalInput"/> class.
		/// </summary>
		/// <param name="reader"></param>
		public PhysicalInput(XmlReader reader)
		{
			try {
				SignalName = ReadAttributeValue(reader, "signalName");
			}
			catch (Exception exc) {
				Dcl.ExceptionHelp.ReThrowException(this, "PhysicalInput", exc);
			}
		}
		#endregion // Public methods

	} // PhysicalInput

	/// <summary>
	/// Encapsulates a single SyncPosition element of the XML document.
	/// </summary>
	public class SyncPosition : XmlAttributeReader
	{
		/// <summary>
		/// The joint index and its target position for synchronization. Both are read without unit
		/// conversion.
		/// </summary>
		private int _jointId;
		private double _position;

		#region Public properties
		/// <summary>
		/// Returns the jointId.
		/// </summary>
		public int JointId
		{
			get { return _jointId; }
			private set { _jointId = value; }
		}

		/// <summary>
		/// Returns the position value.
		/// </summary>
		public double Position
		{
			get { return _position; }
			private set { _position = value; }
		}
		#endregion


		/// <summary>
		/// Default value initializing constructor.
		/// </summary>
		public SyncPosition()
		{
			// Both values start at zero until the reading constructor overwrites them.
			JointId = 0;
			Position = 0.0;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="SyncPosition"/> class.
		/// </summary>
		/// <param name="reader"></param>
		public SyncPosition(XmlReader reader)
		{
			try {
				// jointId="1" positionValue="30.5" 
				JointId = ReadAttributeValue(reader, "jointId", 0);
				// The position is taken exactly as stored in the file. A missing attribute gives
				// 0.0.
				Position = ReadAttributeValue(reader, "positionValue", 0.0);
			}
			catch (Exception exc) {
				Dcl.ExceptionHelp.ReThrowException(this, "SyncPosition", exc);
			}
		}
	}


	/// <summary>
	/// Represents a registered SyncCheck element that implements the synchronization settings.
	/// </summary>
	public class SyncCheck : XmlAttributeReader
	{
		#region Private fields
		/// <summary>
		/// These are null when the matching attribute is missing or empty, because null is the
		/// default passed to the reader.
		/// </summary>
		private string _syncSignalName;
		private string _syncStatusName;
		private List<SyncPosition> _syncPositions;
		#endregion


		#region Public properties
		/// <summary>
		/// Returns the assigned synchronization signal name of a physical input (digital input).
		/// </summary>
		public string SyncSignalName
		{
			get { return _syncSignalName; }
			private set { _syncSignalName = value;  }
		}

		/// <summary>
		/// Returns the assigned synchronization status function name of a physical output (digital output).
		/// </summary>
		public string SyncStatusName
		{
			get { return _syncStatusName; }
			private set { _syncStatusName = value; }
		}

		/// <summary>
		/// If SyncSignal attribute is not set, the software synchronization will be checked.
		/// </summary>
		public bool IsSoftSyncEnabled
		{
			// Software synchronization applies whenever no sync signal is configured, whether the
			// attribute is missing or empty.
			get { return string.IsNullOrEmpty(this.SyncSignalName); }
		}

		/// <summary>
		/// Returns a list of joint position values that are required for a synchronization.
		/// </summary>
		public List<SyncPosition> SyncPositions
		{
			get { return _syncPositions; }
			private set { _syncPositions = value;  }
		}
		#endregion


		#region Public methods
		/// <summary>
		/// Initializes a new instance of the <see cref="SyncCheck"/> class.
		/// </summary>
		/// <param name="reader"></param>
		public SyncCheck(XmlReader reader)
		{
			try {
				SyncPositions = new List<SyncPosition>(9);

				// <SyncCheck syncSignal="simsignal1" syncStatus="syndigout1">
				SyncSignalName = ReadAttributeValue(reader, "syncSignal", null);
				SyncStatusName = ReadAttributeValue(reader, "syncStatus", null);
				
				XmlReader subReader = reader.ReadSubtree();
				while (subReader.Read()) {
					if (subReader.NodeType == XmlNodeType.Element) {
						switch (subReader.Name) {

							case "SyncPosition":
								SyncPosition pos = new SyncPosition(subReader);
								if (pos != null) {
									SyncPositions.Add(pos);
								}
								break;

						}
					}
				}
			}
			catch (Exception exc) {
				Dcl.ExceptionHelp.ReThrowException(this, "SyncCheck", exc);
			}
		}
		#endregion


		#region Protected and private methods
		#region IDisposable Members
		/// <summary>
		/// Releases all resources used by this instance.
		/// </summary>
		public void Dispose()
		{
			try {
				if (this.SyncPositions != null) {
					this.SyncPositions.Clear();
					this.SyncPositions = null;
				}
			}
			catch (Exception exc) {
				Dcl.ExceptionHelp.HandleException(this, "Dispose", exc);
			}
		}
		#endregion
		#endregion
	} // SyncCheck



	/// <summary>
	/// Represents a CyclicBrakeCheck element of the XML configuration document.
	/// </summary>
	public class CyclicBrakeCheck : XmlAttributeReader
	{
		/// <summary>
		/// Represents a single supervised joint.
		/// </summary>
		public class Joint
		{
			/// <summary>
			/// A joint defaults to id 0 and not enabled.
			/// </summary>
			private int _jointId = 0;
			private bool _enabled = false;


			/// <summary>
			/// Returns the joint id of the joint.
			/// </summary>
			public int Id
			{
				get { return _jointId; }
				set { _jointId = value; }
			}


			/// <summary>
			/// The joint is enabled for the cyclic brake check.
			/// </summary>
			public bool Enabled
			{
				get { return _enabled; }
				set { _enabled = value; }
			}
		} // Joint



		#region Private fields
		/// <summary>
		/// The test interval.
		/// </summary>
		private int _testInterval;

		/// <summary>
		/// Allow program to continue executing with a specific warning.
		/// </summary>
		private bool _warningOnly;
		
		/// <summary>
		/// Shows a warning and stops the execution after this time expired.
		/// </summary>
		private int _preWarningTime;

		/// <summary>
		/// The minimum controller error to expect while verifying a closed loop.
		/// </summary>
		private double _minExpectedControlError;
		
		/// <summary>
		/// The standstill tolerance for the brake check.
		/// </summary>
		private double _standstillTolerance;

		/// <summary>
		/// Only joints with a positive id are collected.
		/// </summary>
		private List<Joint> _joints;
		#endregion // Private fields



		#region Public properties
		/// <summary>
		/// Returns the test interval.
		/// </summary>
		public int TestInterval
		{
			get { return _testInterval; }
			private set { _testInterval = value; }
		}

		/// <summary>
		/// Test only warns and creates an event that the stop time is to long and service 
		/// is required.
		/// </summary>
		public bool WarningOnly
		{
			get { return _warningOnly; }
			private set { _warningOnly = value; }
		}

		/// <summary>
		/// Test time to earlier warn that service should be required.
		/// </summary>
		public int PreWarningTime
		{
			get { return _preWarningTime; }
			private set { _preWarningTime = value; }
		}

		/// <summary>
		/// Acceptable velocity value that has at least to be recognized while checking if
		/// a closed open current loop exist to the motors.
		/// </summary>
		public double MinExpectedControlError
		{
			get { return _minExpectedControlError; }
			private set { _minExpectedControlError = value; }
		}

		/// <summary>
		/// The standstill tolerance for the brake check.
		/// </summary>
		public double StandstillTolerance
		{
			get { return _standstillTolerance; }
			private set { _standstillTolerance = value; }
		}

		/// <summary>
		/// Returns a list of joint data elements.
		/// </summary>
		public List<Joint> Joints
		{
			get { return _joints; }
			private set { _joints = value; }
		}
		#endregion // Public properties



		#region Public methods
		/// <summary>
		/// Initializes a new instance of the <see cref="CyclicBrakeCheck"/> class.
		/// </summary>
		/// <param name="reader"></param>
		public CyclicBrakeCheck(XmlReader reader)
		{
			try {
				// The list starts empty, so Joints is never null after construction.
				Joints = new List<CyclicBrakeCheck.Joint>();
				
				// read xml settings elements and attributes

				// attributes
				TestInterval = ReadAttributeValue(reader, "testInterval", 0);
				// A missing testInterval or preWarningTime reads as 0, and a missing warningOnly
				// reads as false.
				PreWarningTime = ReadAttributeValue(reader, "preWarningTime", 0);
				WarningOnly = ReadAttributeValue(reader, "warningOnly", false);
				MinExpectedControlError = ReadAttributeValue(reader, "minExpectedControlError", 0.0);
				// The attribute in the file is named standstillToleranceCBC, not
				// standstillTolerance.
				StandstillTolerance = ReadAttributeValue(reader, "standstillToleranceCBC", 0.0);

				// single joints
				XmlReader subReader = reader.ReadSubtree();
				while (subReader.Read()) {
					if (subReader.NodeType == XmlNodeType.Element) {
						if ((subReader.Name == "Joint") && reader.HasAttributes) {
							int nId = ReadAttributeValue(subReader, "id", 0);
							// Joint elements with a missing id, a zero id or a negative id are
							// skipped without an error.
							if (nId > 0) {
								Joint joint = new Joint();
								joint.Id = nId;
								// A missing enabled attribute leaves the joint disabled.
								joint.Enabled = ReadAttributeValue(subReader, "enabled", false);

								Joints.Add(joint);
							}
						}
					}
				}


			}
			catch (Exception exc) {
				Dcl.ExceptionHelp.ReThrowException(this, "CyclicBrakeCheck", exc);
			}
		}
		#endregion // Public methods


		#region Protected and private methods - IDisposable
		public void Dispose()
		{
		}
		#endregion
	}




	/// <summary>
	/// Represents a DriveModule element of the XML document.
	/// </summary>
	public class DriveModule : XmlAttributeReader, IDisposable
	{
		#region Private fields
		/// <summary>
		/// Configuration for the robot.
		/// </summary>
		private Robot _robot;

		/// <summary>
		/// List of external axis config data.
		/// </summary>
		private List<ExternalAxis> _externalAxis;

		/// <summary>
		/// List of tool config data.
		/// </summary>
		private List<Tool> _tools;

		/// <summary>
		/// Synchronization configuration.
		/// </summary>
		private SyncCheck _syncCheck;

		/// <summary>
		/// Only the first SyncCheck and CyclicBrakeCheck elements are kept; these stay null when
		/// the element is absent.
		/// </summary>
		private CyclicBrakeCheck _cyclicBrakeCheck;
		private List<SafeZone> _safeZones;
		private List<SafeRange> _safeRanges;
		private List<ToolPositionSupervision> _toolPositionSupervisions;
		private List<AxisPositionSupervision> _axisPositionSupervisions;
		private int _id;
		private double _maxSpeedManualMode;
		#endregion


		#region Public properties
		/// <summary>
		/// Returns the robot configuration data.
		/// </summary>
		public Robot Robot
		{
			get { return _robot; }
			private set { _robot = value; }
		}

		/// <summary>
		/// Returns a list of external axis configuration data.
		/// </summary>
		public List<ExternalAxis> ExternalAxis
		{
			get { return _externalAxis; }
			private set { _externalAxis = value;  }
		}
		
		/// <summary>
		/// Returns the list of tools supervised.
		/// </summary>
		public List<Tool> Tools
		{
			get { return _tools; }
			private set { _tools = value; }
		}
		
		/// <summary>
		/// Returns the synchronization settings.
		/// </summary>
		public SyncCheck SyncCheck
		{
			get { return _syncCheck; }
			private set { _syncCheck = value; }
		}
		
		/// <summary>
		/// Returns a cyclic brake check element if used.
		/// </summary>
		public CyclicBrakeCheck CyclicBrakeCheck
		{
			get { return _cyclicBrakeCheck; }
			private set { _cyclicBrakeCheck = value; }
		}
		
		/// <summary>
		/// Returns the configured safe zones.
		/// </summary>
		public List<SafeZone> SafeZones
		{
			get { return _safeZones; }
			private set { _safeZones = value; }
		}

		/// <summary>
		/// Returns the configured safe ranges.
		/// </summary>
		public List<SafeRange> SafeRanges
		{
			get { return _safeRanges; }
			private set { _safeRanges = value; }
		}


		public List<ToolPositionSupervision> ToolPositionSupervisions
		{
			get { return _toolPositionSupervisions; }
			private set { _toolPositionSupervisions = value; }
		}

		public List<AxisPositionSupervision> AxisPositionSupervisions
		{
			get { return _axisPositionSupervisions; }
			private set { _axisPositionSupervisions = value; }
		}
		
		/// <summary>
		/// Returns the value of the module Id.
		/// </summary>
		public int Id
		{
			get { return _id; }
			private set { _id = value; }
		}
		
		/// <summary>
		/// Returns the value of the maximum tolerated speed in manual mode.
		/// </summary>
		public double MaxSpeedManualMode
		{
			get { return _maxSpeedManualMode; }
			private set { _maxSpeedManualMode = value; }
		}
		#endregion // Public properties


		#region Public methods
		/// <summary>
		/// Initializes a new instance of the <see cref="DriveModule"/> class.
		/// </summary>
		/// <param name="reader"></param>
		public DriveModule(XmlReader reader)
		{
			try {
				// initialize lists
				this.Robot = null;
				// The capacities are starting sizes only; any number of entries from the file is
				// added.
				this.ExternalAxis = new List<ExternalAxis>(6);
				this.Tools = new List<Tool>(16);
				this.SyncCheck = null;
				this.CyclicBrakeCheck = null;
				this.SafeZones = new List<SafeZone>(16);
				this.SafeRanges = new List<SafeRange>(8);
				this.ToolPositionSupervisions = new List<ToolPositionSupervision>(32);
				this.AxisPositionSupervisions = new List<AxisPositionSupervision>(8);

				// read the attributes
				this.Id = ReadAttributeValue(reader, "driveModuleId", 0);
				// maxSpeedManualMode is taken as stored, without unit conversion.
				this.MaxSpeedManualMode = ReadAttributeValue(reader, "maxSpeedManualMode", 0.0);


				// start with the subtree
				XmlReader subReader = reader.ReadSubtree();

				// loop over xml document
				while (subReader.Read()) {
					if (subReader.NodeType == XmlNodeType.Element) {
						switch (subReader.Name) {

							case "Robot":
								// A second Robot element inside the same drive module is ignored.
								if (this.Robot == null) {
									Robot = new Robot(subReader);
								}
								break;

							case "ExternalAxis":
								ExternalAxis eAxis = new ExternalAxis(subReader);
								if (eAxis != null) {
									ExternalAxis.Add(eAxis);
								}
								break;

							case "Tool":
								Tool tool = new Tool(subReader);   // tool may contains more than one geometry
								if (tool != null) {
									Tools.Add(tool);
								}
								break;

							// Later SyncCheck elements are ignored once one has been read.
							case "SyncCheck":
								if (this.SyncCheck == null) {
									this.SyncCheck = new SyncCheck(subReader);
								}
								break;

							case "CyclicBrakeCheck":
								if (this.CyclicBrakeCheck == null) {
									this.CyclicBrakeCheck = new CyclicBrakeCheck(subReader);
								}
								break;

							case "SafeZone":
								SafeZone sZone = new SafeZone(subReader);
								if (sZone != null) {
									SafeZones.Add(sZone);
								}
								break;

							case "SafeRange":
								SafeRange sRange = new SafeRange(subReader);
								if (sRange != null) {
									SafeRanges.Add(sRange);
								}
								break;

							case "ToolPositionSupervision":
								ToolPositionSupervision supTool = new ToolPositionSupervision(subReader);
								if (supTool != null) {
									ToolPositionSupervisions.Add(supTool);
								}
								break;

							case "AxisPositionSupervision":
								AxisPositionSupervision supAxis = new AxisPositionSupervision(subReader);
								if (supAxis != null) {
									AxisPositionSupervisions.Add(supAxis);
								}
								break;

						}
					}
				}

			}
			catch (Exception exc) {
				Dcl.ExceptionHelp.ReThrowException(this, "DriveModule", exc);
			}

		}
		#endregion


		#region Protected and private methods
		#region IDisposable Members
		/// <summary>
		/// Releases all resources used by this instance.
		/// </summary>
		public void Dispose()
		{
			try {
				// Each member is set to null after disposal, so a second Dispose call skips it.
				if (this.Robot != null) {
					this.Robot.Dispose();
				}
				this.Robot = null;

				if (this.CyclicBrakeCheck != null) {
					this.CyclicBrakeCheck.Dispose();
				}
				this.CyclicBrakeCheck = null;
	
				if (this.SyncCheck != null) {
					this.SyncCheck.Dispose();
				}
				this.SyncCheck = null;

				if (this.Tools != null) {
					for (int i = 0; i < this.Tools.Count; i++) {
						this.Tools[i].Dispose();
						this.Tools[i] = null;
					}
					this.Tools.Clear();
					this.Tools = null;
				}

				if (this.SafeZones != null) {
					for (int i = 0; i < this.SafeZones.Count; i++) {
						this.SafeZones[i].Dispose();
						this.SafeZones[i] = null;
					}
					this.SafeZones.Clear();
					this.SafeZones = null;
				}

				if (this.SafeRanges != null) {
					for (int i = 0; i < this.SafeRanges.Count; i++) {
						this.SafeRanges[i].Dispose();
						this.SafeRanges[i] = null;
					}
					this.SafeRanges.Clear();
					this.SafeRanges = null;
				}

				if (this.ToolPositionSupervisions != null) {
					for (int i = 0; i < this.ToolPositionSupervisions.Count; i++) {
						this.ToolPositionSupervisions[i].Dispose();
						this.ToolPositionSupervisions[i] = null;
					}
					this.ToolPositionSupervisions.Clear();
					this.ToolPositionSupervisions = null;
				}

			}
			catch (Exception exc) {
				// Disposal errors are handled here and are not rethrown.
				Dcl.ExceptionHelp.HandleException(this, "Dispose", exc);
			}
		}
		#endregion
		#endregion
	} // DriveModule


	/// <summary>
	/// Represents a Brake Ramp Supervision element of the XML document.
	/// </summary>
	public class BrakeRampSupervision : XmlAttributeReader, IDisposable
	{
		#region Private fields
		/// <summary>
		/// Time before the function starts monitoring. Default value is 0.
		/// </summary>
		private int _delay;

		/// <summary>
		/// Deceleration achieved with the "Safety stop type 2" function. 
		/// </summary>
		private double _decel;

		/// <summary>
		/// The offset value that specifies when the ramp begins. The default value is 0.
		/// </summary>
		private double _startspeedoffset;

		/// <summary>
		/// If true, this function is disabled in the robot system. Default value is 'false'.
		/// </summary>
		private bool _deactivate;
		#endregion

		#region Public properties
		/// <summary>
		/// Delay value.
		/// </summary>
		public int Delay
		{
			get { return _delay; }
			private set { _delay = value; }
		}

		/// <summary>
		/// Deceleration value.
		/// </summary>
		public double Decel
		{
			get { return _decel; }
			private set {
				_decel = value; 
			}
		}


		/// <summary>
		/// Offset of max speed.
		/// </summary>
		public double StartSpeedOffset
		{
			get { return _startspeedoffset; }
			private set { _startspeedoffset = value; }
		}

		/// <summary>
		/// If ‘true’, the BrakeRampSupervision function is deactivated.
		/// </summary>
		public bool Deactivate
		{
			get { return _deactivate; }
			private set {
				_deactivate = value; 
			}
		}
		#endregion // Public properties



		#region Public methods
		/// <summary>
		/// Initializes a new instance of the <see cref="BrakeRampSupervision"/> class.
		/// </summary>
		/// <param name="reader"></param>
		public BrakeRampSupervision(XmlReader reader)
		{
			try {
				// <BrakeRampSupervision delay="100" decel="100" startSpeedOffset="0" deactivate="false"/>
				Delay = ReadAttributeValue(reader, "delay", 0);
				// The values are taken as stored, without unit conversion. Missing attributes give
				// 0 and false, so brake ramp supervision is active by default.
				Decel = ReadAttributeValue(reader, "decel", 0.0);
				StartSpeedOffset = ReadAttributeValue(reader, "startSpeedOffset", 0.0);
				Deactivate = ReadAttributeValue(reader, "deactivate", false);
			}
			catch (Exception exc) {
				Dcl.ExceptionHelp.ReThrowException(this, "BrakeRampSupervision", exc);
			}

		}
		#endregion


		#region Protected and private methods
		#region IDisposable Members
		/// <summary>
		/// Releases all resources used by this instance.
		/// </summary>
		public void Dispose()
		{
		}
		#endregion
		#endregion
	} // BrakeRampSupervision

}
