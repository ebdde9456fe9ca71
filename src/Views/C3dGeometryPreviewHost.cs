/*
 * Hosts a Windows Forms panel inside WPF so that a Qdraw geometry can draw on it. Setting
 * GeometryModel zooms the new model once if it asks for that, then invalidates the panel. Each
 * repaint, including the one after every resize, renders the current model at the panel's client
 * size.
 */
using System.Windows;
using System.Windows.Forms;
using System.Windows.Forms.Integration;

namespace BelviLix.Plugins.Features1.UI.Views
{
    /// <summary>
    /// The preview of a CGeometryModel. Each new model's Qdraw geometry draws itself on the
    /// hosted panel, zoomed to fit first when the model asks for it.
    /// </summary>
    public class C3dGeometryPreviewHost : WindowsFormsHost
    {
        /// <summary>
        /// The default is null, which paints nothing. WPF calls OnGeometryModelChanged only when
        /// the value changes, so assigning the same model again does not zoom it.
        /// </summary>
        public static readonly DependencyProperty GeometryModelProperty = DependencyProperty.Register(
            "GeometryModel", typeof(CGeometryModel), typeof(C3dGeometryPreviewHost), new PropertyMetadata(null, OnGeometryModelChanged));

        private readonly Panel m_panel = new Panel();

        public C3dGeometryPreviewHost()
        {
            m_panel.Paint += OnPanelPaint;
            m_panel.Resize += (sender, e) => m_panel.Invalidate();
            Child = m_panel;
        }

        public CGeometryModel GeometryModel
        {
            get
            {
                return (CGeometryModel)GetValue(GeometryModelProperty);
            }
            set
            {
                SetValue(GeometryModelProperty, value);
            }
        }

        static void OnGeometryModelChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            C3dGeometryPreviewHost host = (C3dGeometryPreviewHost)d;
            CGeometryModel model = e.NewValue as CGeometryModel;
            if (model != null && model.RestZoom)
                model.Geometry.zoomAll();
            host.m_panel.Invalidate();
        }

        void OnPanelPaint(object sender, PaintEventArgs e)
        {
            CGeometryModel model = GeometryModel;
            if (model != null)
                model.Geometry.renderPicture(e.Graphics, m_panel.ClientSize.Width, m_panel.ClientSize.Height);
        }
    }
}
