/*
 * Base form that, on load, divides each collected control's font size by the screen DPI over 96
 * and then turns off automatic scaling. OnLoad calls FixDPI on the form itself before the base
 * load runs. FixDPI gathers its targets through GetAllControl and the recursive AddControlToList,
 * then rebuilds each font at the reduced point size. Collection keeps leaf controls plus some
 * DotNetBar containers. Errors for a single control are swallowed, so one failure does not stop
 * the rest.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using System.Drawing;

namespace JaldaVio
{
    public class FrmDPI : Form
    {
        private static List<Control> GetAllControl(Control e) 
        {
            var ctrlList = new List<Control>();

            AddControlToList(e, ctrlList);//递归，传入参数是父控件

            return ctrlList;
        }


        /// <summary>
        /// Controls without children are added directly. Containers are recursed into first, and
        /// the container itself is added only if it is a ContextMenuBar, or a PanelEx none of whose
        /// collected descendants is a Label. For example, a PanelEx holding only buttons is listed
        /// along with its buttons, while one holding a Label adds only its children.
        /// </summary>
        private static void AddControlToList(Control e, IList<Control> ctrlList)
        {
            foreach (Control o in e.Controls)
            {
                try
                {
                    if (o.Controls.Count == 0)
                    {
                        ctrlList.Add(o);
                    }
                    else
                    {
                        AddControlToList(o, ctrlList);
                        if (o is DevComponents.DotNetBar.PanelEx || o is DevComponents.DotNetBar.ContextMenuBar)
                        {
                            // A separate walk of the same subtree is used here only to check for
                            // Labels; its results are not added to ctrlList.
                            List<Control> children = GetAllControl(o);
                            bool isRibbon = true;
                            foreach (Control c in children)
                            {
                                if (c is Label)
                                {
                                    isRibbon = false;
                                    break;
                                }
                            }
                            if (isRibbon || o is DevComponents.DotNetBar.ContextMenuBar)
                            {
                                ctrlList.Add(o);
                            }
                        }
                    }
                }
                catch (Exception)
                {
                }
            }
        }


        private void DoHighDpiOffsetting() //处理高分辨率下的控件大小处理
        {
            FixDPI(this);
        }

        public static void FixDPI(Control ctrlParent)
        {
            // The divisor is dpiX / 96. At 144 DPI it is 1.5, so a 9-point font becomes 6 points,
            // while at 96 DPI sizes stay unchanged.
            var dpiX = ctrlParent.CreateGraphics().DpiX; //获取当前DPIX值
            foreach (Control o in GetAllControl(ctrlParent))
            {
                try
                {
                    o.Font = new Font(o.Font.FontFamily, o.Font.SizeInPoints / (dpiX / 96F), o.Font.Style); //调整字体像素适应当前高分屏
                    // A PanelEx style font and a grid's default cell font are separate from
                    // Control.Font, so they get the same division here.
                    if (o is DevComponents.DotNetBar.PanelEx)
                    {
                        var ribbonX = (DevComponents.DotNetBar.PanelEx)o;
                        ribbonX.Style.Font = new Font(ribbonX.Style.Font.FontFamily, ribbonX.Style.Font.SizeInPoints / (dpiX / 96F), ribbonX.Style.Font.Style);
                    }
                    else if (o is DevComponents.DotNetBar.Controls.DataGridViewX)
                    {
                        Font fnt = ((System.Windows.Forms.DataGridView)o).DefaultCellStyle.Font;
                        ((System.Windows.Forms.DataGridView)o).DefaultCellStyle.Font= new Font(fnt.FontFamily, fnt.SizeInPoints / (dpiX / 96F), fnt.Style);
                    }
                }
                catch (Exception)
                {
                }
            }
        }


        protected override void OnLoad(EventArgs e)
        {
            // The fonts are adjusted before base.OnLoad raises the Load event, so Load handlers
            // already see the reduced sizes.
            DoHighDpiOffsetting();

            base.OnLoad(e);
            // Setting AutoScaleMode to None after loading means WinForms' own automatic scaling
            // does not apply on top of the manual font change.
            AutoScaleMode = AutoScaleMode.None;
        }
    }
}
