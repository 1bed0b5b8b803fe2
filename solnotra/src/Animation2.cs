/*
 * Slides one form at a time into or out of view by moving it a few pixels per timer tick and
 * clipping it with a Region, so only the part left of its starting right edge shows. ShowControl
 * stores the form, its resting edges, its size and the direction in static fields, prepares the
 * form and starts a shared timer. tmrAnim_Tick reads those fields on every tick until it stops the
 * timer, and a second call overwrites them mid-animation.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using System.Drawing;

//portalView的动画:滑动方式显示窗体
namespace solnotra
{
    public static class Animation2
    {
        //动画的步长
        private static readonly int MoveStep = 4;
        //动画定时器
        private static System.Windows.Forms.Timer tmrAnim = null;//动画执行
        //动画控件
        private static Form control = null;
        //动画方向： 左进左出，右进右出
        private static AnchorStyles direction = AnchorStyles.None;
        //窗体目的左边
        private static int left = 0;
        //窗体目的右边
        private static int right = 0;
        //窗体尺寸
        private static Size destSize;

        #region 动画相关
        /// <summary>
        /// 初始化动画窗口效果
        /// </summary>
        /// <param name="control1">hoverTip窗口</param>
        /// <param name="visible1">true显示；false隐藏</param>
        /// <param name="direction1">动画方向 AnchorStyles.Left:从右到左,AnchorStyles.Right:从左到右</param>
        public static void ShowControl(Form control1, bool visible1, AnchorStyles direction1 = AnchorStyles.None)
        {
            if (direction1 == AnchorStyles.None)// 无动画，直接显示或隐藏
            {
                control1.Visible = visible1;
            }
            else
            {
                if (!visible1)
                {
                    control1.Hide();
                }
                //目的地的高度宽度
                destSize = new Size(control1.Width, control1.Height);
                //窗体左右边的位置
                left = control1.Left;
                // These resting edges bound both slides: Left mode stops at left, and Right mode
                // stops once the form's left edge reaches right.
                right = control1.Right;

                control = control1;
                direction = direction1;

                switch (direction1)
                {
                    case AnchorStyles.Left:
                        control.Visible = false;//一开始不对用户显示
                        // Starts the form one full width to the right, so with Left 100 and Width
                        // 200 it begins at 300, on its resting right edge.
                        control.Left = control.Left + control.Width;
                        // A zero-height clip hides the whole form until the first tick sets a real
                        // Region.
                        control.Region = new Region(new Rectangle(0, 0, 10, 0));//可见区域10个像素,越滑出来显示区域越多                        
                        control.Show();//开始动画显示这个窗体
                        break;
                    case AnchorStyles.Right:
                        // Right mode starts fully visible at rest and is clipped away as it moves
                        // right.
                        control.Region = new Region(new Rectangle(0, 0, control.Width, control.Height));//显示全部区域
                        control.Show();
                        break;
                }
                InitTimer();
                tmrAnim.Start();
            }
        }

        /// <summary>
        /// 初始化动画定时器
        /// </summary>
        private static void InitTimer()
        {
            // The timer and its Tick handler are created once and reused, so repeated calls never
            // attach the handler twice.
            if (tmrAnim == null)
            {
                tmrAnim = new System.Windows.Forms.Timer();
                tmrAnim.Interval = 1; //刷新间隔1毫秒
                tmrAnim.Tick += new EventHandler(tmrAnim_Tick);
            }
        }

        //动画执行
        private static void tmrAnim_Tick(object sender, EventArgs e)
        {
            int targetLength = 0;//窗体的目标长度
            int moveLength = 0;//移动长度
            switch (direction)
            {
                case AnchorStyles.Left://左进左出：控件有可见区域即显示
                    // moveLength works out to MoveStep, so each tick moves the form 4 pixels left.
                    targetLength = control.Width + MoveStep;
                    moveLength = targetLength - control.Width;
                    bool isOuterspace = false;//是否移出窗体之外
                    // When another full step would reach or pass left, the timer stops and the
                    // last move snaps exactly onto left; for example, Left 103 with left 100 moves
                    // 3.
                    if (!(control.Left - moveLength > left))
                    {
                        tmrAnim.Stop();//移动完停止动画
                        targetLength = destSize.Width;
                        isOuterspace = true;//移出去了
                        moveLength = -left + control.Left;
                    }
                    if (direction == AnchorStyles.Left)
                    {
                        control.Left -= moveLength;//目的地
                    }
                    if (isOuterspace)//移出去就全显示
                    {
                        control.Region = new Region(new Rectangle(0, 0, control.Width, control.Height));//区域设置
                    }
                    else
                    {
                        // Shows only the part that has crossed the resting right edge, so Left 296
                        // with right 300 gives a visible width of 4.
                        control.Region = new Region(new Rectangle(0, 0, right - control.Left, control.Height));//区域设置
                    }
                    break;
                case AnchorStyles.Right://右进右出：控件全显示，出来一点再消失一点
                    targetLength = control.Width - MoveStep;
                    bool movedOut = false;

                    // moveLength is still 0 here, so this only checks whether the left edge has
                    // reached right.
                    if (!(control.Left - moveLength < right))//左边到达原右边位置时停止，否则一步步向右移
                    {
                        tmrAnim.Stop();
                        movedOut = true;
                        // The final move lands the left edge on right, so Left 302 with right 300
                        // moves 2 and leaves a clip width of 0.
                        moveLength = control.Left - right;
                    }
                    else
                    {
                        // The step is negative, so Left -= moveLength moves the form 4 pixels
                        // right.
                        moveLength = targetLength - control.Width;
                    }
                    // For Left 100 and right 300 the clip width becomes 196 as the form moves to
                    // 104.
                    control.Region = new Region(new Rectangle(0, 0, right - control.Left + moveLength, control.Height));//可见区域也增减
                    control.Left -= moveLength;//目的地
                    if (movedOut)//移出去后就不显示了
                    {
                        control.Visible = false;
                        // The hidden form goes back to its resting left edge so it can be shown in
                        // place again.
                        control.Left = left;
                    }
                    break;
            }
        }
        #endregion

    }
}
