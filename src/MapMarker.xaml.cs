/*
 * A map marker control that places itself by margin and keeps the text and kind string its creator
 * passes in.
 */
using System.Windows;
using System.Windows.Controls;

namespace DayZMonitor
{
    /// <summary>
    /// MapMarker.xaml の相互作用ロジック
    /// </summary>
    public partial class MapMarker : UserControl
    {
        public string inventory  //プレイヤーインベントリを保存
        {
            get; set;
        }

        public string type  //オブジェクト(プレイヤー、ゾンビ、ヘリなど)を保存
        {
            get; set;
        }

        public MapMarker()
        {
            InitializeComponent();
        }

        public MapMarker(double inflo_x, double inflo_y, string instr_inventory, string instr_type)  //オブジェクトを生成する際の関数
        {
            InitializeComponent();
            position(inflo_x, inflo_y);
            inventory = instr_inventory;
            type = instr_type;
        }

        public void position(double inflo_x, double inflo_y)  //オブジェクトの座標を設定
        {
            // X becomes the left margin and Y the bottom margin; the other two margins are zero.
            this.Margin = new Thickness(inflo_x, 0, 0, inflo_y);
        }
    }
}
