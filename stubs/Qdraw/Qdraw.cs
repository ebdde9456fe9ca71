// Stand-in for the Qdraw 3D renderer, which no registry serves: a plain replacement holding only
// the members this project calls. Not Qdraw: it keeps the model it is given, and its picture is
// blank, of the background colour only.
using System;
using System.Collections.Generic;
using System.Drawing;

namespace Qdraw
{
    /// <summary>
    /// A solid of a model, from its origin along its edges: a box has three edges from a corner,
    /// a cylinder one edge, its axis, from the centre of its base.
    /// </summary>
    public class C3dSolid
    {
        private readonly double[] m_origin;
        private readonly double[][] m_edges;
        private readonly double m_radius;

        public C3dSolid(double[] origin, double[][] edges, double radius)
        {
            m_origin = origin;
            m_edges = edges;
            m_radius = radius;
        }

        public double[] Origin
        {
            get
            {
                return m_origin;
            }
        }

        public double[][] Edges
        {
            get
            {
                return m_edges;
            }
        }

        public double Radius
        {
            get
            {
                return m_radius;
            }
        }
    }

    /// <summary>
    /// A model of solids, which a C3dGeometry draws.
    /// </summary>
    public class C3dGmodel
    {
        private readonly List<C3dSolid> m_solids = new List<C3dSolid>();

        public List<C3dSolid> Solids
        {
            get
            {
                return m_solids;
            }
        }

        public void addBox(double[] corner, double[] edgeX, double[] edgeY, double[] edgeZ)
        {
            m_solids.Add(new C3dSolid(corner, new[] { edgeX, edgeY, edgeZ }, 0.0));
        }

        public void addCylinder(double[] baseCenter, double[] axis, double radius)
        {
            m_solids.Add(new C3dSolid(baseCenter, new[] { axis }, radius));
        }
    }

    /// <summary>
    /// The renderer of one model. The view settings are taken and have no effect here, and the
    /// picture is blank: its background colour only.
    /// </summary>
    public class C3dGeometry : IDisposable
    {
        private C3dGmodel m_model;
        private Color m_background = Color.White;

        public void useOriginalPictureOrigin()
        {
        }

        public void calculatePictureModel()
        {
        }

        public void enableTextVisibilityInRenderedMode(bool enable)
        {
        }

        public void setPictureModel(C3dGmodel model)
        {
            m_model = model;
        }

        public void setViewAngle(float horizontalAngle, float verticalAngle)
        {
        }

        public void setRenderBkgColor(int red, int green, int blue)
        {
            m_background = Color.FromArgb(red, green, blue);
        }

        public void zoomAll()
        {
        }

        public void renderPicture(Graphics graphics, int width, int height)
        {
            using (SolidBrush brush = new SolidBrush(m_background))
            {
                graphics.FillRectangle(brush, 0, 0, width, height);
            }
        }

        public void Dispose()
        {
            m_model = null;
        }
    }
}
