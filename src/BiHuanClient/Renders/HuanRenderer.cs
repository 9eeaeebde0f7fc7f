/*
 * Renderer holding a list of float/int pairs and a value range that defaults to 0 through 1; its
 * Render override draws nothing.
 */
using System;
using System.Collections.Generic;
using VirtualMachineApplication.Renders;
using System.Windows.Forms;

namespace BiHuanClient.Renders
{
    class HuanRenderer: RenderBase
    {

        public List<Tuple<float, int>> Values { get; set; }
        public float MinValue = 0;
        public float MaxValue = 1;
        public override void Render(RenderContext rc)
        {
        }
    }
}
