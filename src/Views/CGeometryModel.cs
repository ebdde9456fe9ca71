using Qdraw;

namespace BelviLix.Plugins.Features1.UI.Views
{
    /// <summary>
    /// What the preview control shows: a Qdraw geometry, whether to zoom it to fit, and whether
    /// it is a 3D one.
    /// </summary>
    public class CGeometryModel
    {
        private C3dGeometry m_geometry;
        private bool m_restZoom;
        private bool m_is3dGeo;

        public C3dGeometry Geometry
        {
            get
            {
                return m_geometry;
            }
            set
            {
                m_geometry = value;
            }
        }

        public bool RestZoom
        {
            get
            {
                return m_restZoom;
            }
            set
            {
                m_restZoom = value;
            }
        }

        public bool Is3dGeo
        {
            get
            {
                return m_is3dGeo;
            }
            set
            {
                m_is3dGeo = value;
            }
        }
    }
}
