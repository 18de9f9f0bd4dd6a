/*
 * Holds the attributes of a measurement channel element: three integer values and two square-sum
 * values. It reads only attributes of the current element, looks at no child elements, and its
 * Dispose has nothing to release.
 */
using System;
using System.Xml;

namespace DRAVEVIO.Robotics.Safety
{
    public class MeasurementChannel : XmlAttributeReader, IDisposable
    {
        private int _node;
        private int _link;
        private int _boardPosition;
        private double _minSquareXYSum;
        private double _maxSquareXYSum;

        public int Node
        {
            get
            {
                return _node;
            }

            private set
            {
                _node = value;
            }
        }

        public int Link
        {
            get
            {
                return _link;
            }

            private set
            {
                _link = value;
            }
        }

        public int BoardPosition
        {
            get
            {
                return _boardPosition;
            }

            private set
            {
                _boardPosition = value;
            }
        }

        public double MinSquareXYSum
        {
            get
            {
                return _minSquareXYSum;
            }

            private set
            {
                _minSquareXYSum = value;
            }
        }

        public double MaxSquareXYSum
        {
            get
            {
                return _maxSquareXYSum;
            }

            private set
            {
                _maxSquareXYSum = value;
            }
        }

        /// <summary>
        /// Built by Joint when it meets a MeasurementChannel element.
        /// </summary>
        public MeasurementChannel(XmlReader reader)
        {
            try
            {
                // Every value is read unscaled with a default of 0 or 0.0d. No ordering between
                // MinSquareXYSum and MaxSquareXYSum is checked here.
                Node = ReadAttributeValue(reader, "node", 0);
                Link = ReadAttributeValue(reader, "link", 0);
                BoardPosition = ReadAttributeValue(reader, "boardPosition", 0);
                MinSquareXYSum = ReadAttributeValue(reader, "minSquareXYSum", 0.0d);
                MaxSquareXYSum = ReadAttributeValue(reader, "maxSquareXYSum", 0.0d);
            }
            catch (Exception exception)
            {
                // Errors go to ExceptionHelp.ReThrowException with the name MeasurementChannel.
                DRAVEVIO.Robotics.Dcl.ExceptionHelp.ReThrowException(this, "MeasurementChannel", exception);
            }
        }

        public void Dispose()
        {
        }
    }
}
