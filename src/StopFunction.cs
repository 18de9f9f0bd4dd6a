/*
 * Reads a stop function's description from an XML element. The name, stop type, mode, id and
 * protected flag come from attributes, then the first PhysicalInput and first StatusFunction are
 * taken from its descendant elements. All setters are private, so nothing outside the class can
 * change the values once built, and Dispose has nothing to release.
 */
using System;
using System.Xml;

namespace DRAVEVIO.Robotics.Safety
{
    public class StopFunction : XmlAttributeReader, IDisposable
    {
        private PhysicalInput _physicalInput;
        private StatusFunction _statusFunction;
        private string _name;
        /// <summary>
        /// Filled from the stopType attribute, not from an attribute named type.
        /// </summary>
        private string _type;
        private string _mode;
        private int _id;
        private bool _protected;

        public PhysicalInput PhysicalInput
        {
            get
            {
                return _physicalInput;
            }

            private set
            {
                _physicalInput = value;
            }
        }

        public StatusFunction StatusFunction
        {
            get
            {
                return _statusFunction;
            }

            private set
            {
                _statusFunction = value;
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

        public string Type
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

        public string Mode
        {
            get
            {
                return _mode;
            }

            private set
            {
                _mode = value;
            }
        }

        public int Id
        {
            get
            {
                return _id;
            }

            private set
            {
                _id = value;
            }
        }

        public bool Protected
        {
            get
            {
                return _protected;
            }

            private set
            {
                _protected = value;
            }
        }

        public StopFunction(XmlReader reader)
        {
            try
            {
                // Attributes are read before ReadSubtree, because the subtree reader begins on
                // this element and moves away from it. Id is passed a default of 0 and Protected a
                // default of false.
                Name = ReadAttributeValue(reader, "name");
                Type = ReadAttributeValue(reader, "stopType");
                Mode = ReadAttributeValue(reader, "mode");
                Id = ReadAttributeValue(reader, "id", 0);
                Protected = ReadAttributeValue(reader, "protected", false);

                XmlReader subReader = reader.ReadSubtree();
                while (subReader.Read())
                {
                    if (subReader.NodeType == XmlNodeType.Element)
                    {
                        switch (subReader.Name)
                        {
                            case "PhysicalInput":
                                // The first one wins, as in ExternalAxis. Repeated elements are
                                // skipped, and a missing element leaves the property null.
                                if (PhysicalInput == null)
                                {
                                    PhysicalInput = new PhysicalInput(subReader);
                                }
                                break;
                            case "StatusFunction":
                                if (StatusFunction == null)
                                {
                                    StatusFunction = new StatusFunction(subReader);
                                }
                                break;
                            default:
                                break;
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                // Exceptions from attributes or nested parts go to ExceptionHelp.ReThrowException
                // with the name StopFunction.
                DRAVEVIO.Robotics.Dcl.ExceptionHelp.ReThrowException(this, "StopFunction", exception);
            }
        }

        public void Dispose()
        {
        }
    }
}
