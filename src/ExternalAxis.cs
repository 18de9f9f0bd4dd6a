/*
 * Builds the description of an external axis from its XML element, then completes it from the
 * robot controller's configuration. The constructor reads the name and axis type attributes and
 * walks the element's subtree for the first Baseframe and first Joint. Only then does it call
 * ReadJointBoundaries, which needs both Name and the parsed Joint. That lookup opens and disposes
 * its own Controller each time an axis is built. Any exception during construction goes to
 * ExceptionHelp.ReThrowException with the name ExternalAxis.
 */
using System;
using System.Globalization;
using System.Xml;
using DRAVEVIO.Robotics.Controllers;

namespace DRAVEVIO.Robotics.Safety
{
    public class ExternalAxis : XmlAttributeReader, IDisposable
    {
        private Pose _baseFrame;
        private string _name;
        private AxisType _type;
        private Joint _joint;
        private AxisLimit _jointBoundaries;
        /// <summary>
        /// FreeRot is spelled Free_Rot in the XML, and any unmatched text becomes Unknown.
        /// </summary>
        public enum AxisType { Track, FreeRot, Unknown }

        public Pose BaseFrame
        {
            get
            {
                return _baseFrame;
            }

            private set
            {
                _baseFrame = value;
            }
        }

        public string Name
        {
            get
            {
                return _name;
            }

            private set
            {
                _name = value;
            }
        }

        public AxisType Type
        {
            get
            {
                return _type;
            }

            private set
            {
                _type = value;
            }
        }

        public Joint Joint
        {
            get
            {
                return _joint;
            }

            private set
            {
                _joint = value;
            }
        }

        public AxisLimit JointBoundaries
        {
            get
            {
                return _jointBoundaries;
            }
            private set
            {
                _jointBoundaries = value;
            }
        }

        public ExternalAxis(XmlReader reader)
        {
            try
            {
                // Both start null so the subtree loop can tell whether it has already seen a child
                // of each kind.
                BaseFrame = null;
                Joint = null;

                Name = ReadAttributeValue(reader, "name");

                string axisType = ReadAttributeValue(reader, "axisType");
                // The comparison ignores case under the invariant culture. "track" and "TRACK"
                // give Track and "free_rot" gives FreeRot, but "FreeRot" without the underscore
                // gives Unknown.
                if (axisType.Equals("Track", StringComparison.InvariantCultureIgnoreCase))
                {
                    Type = AxisType.Track;
                }
                else if (axisType.Equals("Free_Rot", StringComparison.InvariantCultureIgnoreCase))
                {
                    Type = AxisType.FreeRot;
                }
                else
                {
                    Type = AxisType.Unknown;
                }

                // ReadSubtree starts at the axis element itself, so the attributes above must be
                // read before it. The loop then sees every descendant element, not only direct
                // children.
                XmlReader subReader = reader.ReadSubtree();
                while (subReader.Read())
                {
                    if (subReader.NodeType == XmlNodeType.Element)
                    {
                        switch (subReader.Name)
                        {
                            case "Baseframe":
                                // Only the first Baseframe is kept, and later ones are skipped.
                                if (BaseFrame == null)
                                {
                                    BaseFrame = new Pose(subReader);
                                }
                                break;
                            case "Joint":
                                // The same first-wins rule applies to Joint, and a Joint nested
                                // deeper in the subtree also matches.
                                if (Joint == null)
                                {
                                    Joint = new Joint(subReader);
                                }
                                break;
                            default:
                                break;
                        }
                    }
                }

                // Must follow the loop, because the lookup checks Joint and takes its JointId for
                // the new AxisLimit.
                ReadJointBoundaries();
            }
            catch (Exception exception)
            {
                DRAVEVIO.Robotics.Dcl.ExceptionHelp.ReThrowException(this, "ExternalAxis", exception);
            }
        }

        /// <summary>
        /// Follows MOC SINGLE &lt;Name&gt;.use_joint to the joint, then JOINT &lt;joint&gt;.use_arm
        /// to the arm, and reads the upper and lower bounds of that arm. If any step is empty, or
        /// the axis has no Joint child, JointBoundaries stays unset.
        /// </summary>
        private void ReadJointBoundaries()
        {
            using (Controller controller = new Controller())
            {
                ConfigurationDomain.ConfigurationDatabase configuration = controller.Configuration;

                string moc = configuration.Read(new string[]{"MOC", "SINGLE", Name,"use_joint"});
                // The arm is looked up before moc is checked, so this read also runs when moc is
                // empty.
                string arm = configuration.Read(new string[] { "MOC", "JOINT", moc, "use_arm" });

                // Without a Joint child, no AxisLimit is made even when the configuration has
                // bounds.
                if (!String.IsNullOrEmpty(moc) && Joint != null)
                {
                    string positiveLimit = configuration.Read(new string[] { "MOC", "ARM", arm, "upper_joint_bound" });
                    string negativeLimit = configuration.Read(new string[] { "MOC", "ARM", arm, "lower_joint_bound" });

                    // Both bounds must be non-empty. If either is missing, JointBoundaries keeps
                    // its previous value, which is null for a new axis.
                    if (!String.IsNullOrEmpty(positiveLimit) && !String.IsNullOrEmpty(negativeLimit))
                    {
                        // Parsed with the invariant culture, so "1.5" means one and a half
                        // whatever the machine's locale.
                        double upperBound = Convert.ToDouble(positiveLimit, CultureInfo.InvariantCulture);
                        double lowerBound = Convert.ToDouble(negativeLimit, CultureInfo.InvariantCulture);

                        // The AxisLimit constructor takes the lower bound first, so lowerBound comes
                        // before upperBound.
                        JointBoundaries = new AxisLimit(Joint.JointId, lowerBound, upperBound, false);
                    }
                }
            }
        }

        /// <summary>
        /// Has nothing to release.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
