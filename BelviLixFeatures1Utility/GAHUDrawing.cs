using Autodesk.Revit.DB;
using Qdraw;

namespace BelviLixFeatures1Utility
{
    /// <summary>
    /// Builds the 3D preview model of a unit: its box and a short duct on each connection that
    /// is on.
    /// </summary>
    public class GAHUDrawing
    {
        /// <summary>
        /// How far, in mm, a connection's duct stands out of the box.
        /// </summary>
        const double DuctLength = 300.0;

        private GenericAHUData m_genericAHUData;

        public GAHUDrawing(GenericAHUData genericAHUData)
        {
            m_genericAHUData = genericAHUData;
        }

        public void CreateAHUGmModel(C3dGmodel model)
        {
            model.addBox(new double[] { 0, 0, 0 }, new double[] { m_genericAHUData.Length, 0, 0 }, new double[] { 0, m_genericAHUData.Width, 0 }, new double[] { 0, 0, m_genericAHUData.Height });

            if (m_genericAHUData.IfOutdoorAir) AddConnectionDuct(model, m_genericAHUData.OutdoorAirConnection);
            if (m_genericAHUData.IfSupplyAir) AddConnectionDuct(model, m_genericAHUData.SupplyAirConnection);
            if (m_genericAHUData.IfExtractAir) AddConnectionDuct(model, m_genericAHUData.ExtractAirConnection);
            if (m_genericAHUData.IfExhaustAir) AddConnectionDuct(model, m_genericAHUData.ExhaustAirConnection);
        }

        /// <summary>
        /// The duct starts at the centre of the connection's cell and runs out along the side's
        /// normal. A rectangular duct's height lies along the side's rows, its width along the
        /// columns.
        /// </summary>
        void AddConnectionDuct(C3dGmodel model, GenericAHUConnectionData connection)
        {
            XYZ innerP = null, heightNormv = null, lengthNormv = null, center = null;
            GAHUUtility.GetGenericAHUSidePosition(connection.AHUSide, connection.AHUSideRow, connection.AHUSideColumn, m_genericAHUData.Length, m_genericAHUData.Width, m_genericAHUData.Height, ref innerP, ref heightNormv, ref lengthNormv, ref center);

            XYZ axis = DuctLength * lengthNormv;
            if (connection.IsRectangular)
            {
                XYZ widthEdge = connection.Width * lengthNormv.CrossProduct(heightNormv);
                XYZ heightEdge = connection.Height * heightNormv;
                model.addBox(ToArray(innerP - 0.5 * widthEdge - 0.5 * heightEdge), ToArray(widthEdge), ToArray(heightEdge), ToArray(axis));
            }
            else
            {
                model.addCylinder(ToArray(innerP), ToArray(axis), connection.Diameter / 2.0);
            }
        }

        static double[] ToArray(XYZ point)
        {
            return new double[] { point.X, point.Y, point.Z };
        }
    }
}
