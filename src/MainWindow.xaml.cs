/*
 * Shows living players as map markers and refreshes them every five seconds. On each tick, update
 * reads the survivors not marked dead and builds a pdata for each row, then adds a MapMarker only
 * for rows whose position parses. Clicking a marker copies that marker's text into txt_gear. pdata
 * turns the raw worldspace and inventory strings into coordinates and line-separated item lists.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Data;
using MySql.Data.MySqlClient;
using System.Windows.Threading;
using System.Text.RegularExpressions;

namespace DayZMonitor
{
    public partial class MainWindow : Window
    {
        // 監視するサーバーのデータベース
        string str_connection = "server=localhost;database=hive;user id=monitor;password=monitor";
        DispatcherTimer dtm_update = new DispatcherTimer();

        public MainWindow()
        {
            InitializeComponent();
            // The first refresh comes five seconds after construction, not at once.
            dtm_update.Interval = TimeSpan.FromSeconds(5);
            dtm_update.Tick += update;
            dtm_update.Start();
        }

        private void update(object sender, EventArgs e)  //生存プレイヤーを読み込んでマーカーを置き直す
        {
            DataTable dtb_players = new DataTable();
            // The column order of this SELECT is what pdata reads by index: 0 id, 2 name, 3
            // worldspace, 4 inventory, 5 backpack. The query runs synchronously on each tick.
            new MySqlDataAdapter("SELECT survivor.id, survivor.unique_id, profile.name, survivor.worldspace, survivor.inventory, survivor.backpack FROM survivor JOIN profile ON profile.unique_id = survivor.unique_id WHERE survivor.is_dead = 0", str_connection).Fill(dtb_players);
            // Markers are rebuilt from scratch on each tick, not moved.
            map.Children.Clear();
            foreach (DataRow row in dtb_players.Rows)
            {
                pdata p = new pdata(row);
                // Rows whose worldspace does not parse leave available false and get no marker.
                if (p.available)
                {
                    // A click shows this whole joined text, not only the inventory.
                    MapMarker mkr = new MapMarker(p.posX, p.posY, p.name + "\r\n" + p.equipment + "\r\n" + p.inventory + "\r\n" + p.backpack, "player");
                    mkr.MouseLeftButtonDown += marker_click;
                    map.Children.Add(mkr);
                }
            }
        }

        private void marker_click(object sender, System.Windows.Input.MouseButtonEventArgs e)  //クリックしたプレイヤーの装備を表示
        {
            txt_gear.Text = ((MapMarker)sender).inventory;
        }
    }

    public class pdata  //プレイヤーのデータを保存する自作クラス
    {
        public bool available  //取得されているかいないか
        {
            get; set;
        }
        public int id  //ID
        {
            get; set;
        }
        public string name  //名前
        {
            get; set;
        }
        public string pos  //座標(生データ)
        {
            get; set;
        }
        public double posAngle  //座標(方向)
        {
            get; set;
        }
        public double posX  //座標(緯度)
        {
            get; set;
        }
        public double posY  //座標(経度)
        {
            get; set;
        }
        public string equipment  //装備
        {
            get; set;
        }
        public string inventory  //インベントリ
        {
            get; set;
        }
        public string backpack  //バックパック
        {
            get; set;
        }
        public pdata() { }
        /// <summary>
        /// Reads columns by index, so it depends on the SELECT in update.
        /// </summary>
        public pdata(DataRow inins_cdata)
        {
            id = int.Parse(inins_cdata[0].ToString());
            name = inins_cdata[2].ToString();
            pos = inins_cdata[3].ToString();
            if (getpos(pos))
            {
                string tmp_strinvento = inins_cdata[4].ToString();
                // The greedy groups split at the last "],[". With no match, both groups are empty
                // strings.
                Regex rgx_rawdata = new Regex(@"\[\[(.+)\],\[(.+)\]\]");
                Match mtc_rawdata = rgx_rawdata.Match(tmp_strinvento);
                // Quotes are dropped and each comma becomes a line break.
                equipment = mtc_rawdata.Groups[1].ToString().Replace("\"", "").Replace(",", "\r\n");
                inventory = mtc_rawdata.Groups[2].ToString().Replace("\"", "").Replace(",", "\r\n");
                backpack = inins_cdata[5].ToString().Replace("\"", "").Replace(",", "\r\n");
                available = true;
            }
        }
        private bool getpos(string instr_pos)  //プレイヤーの位置情報を取り出す
        {
            // Matches [angle,[x,y,z]] with unsigned numbers and ignores z. If nothing matches, the
            // empty groups fail TryParse and the method returns false.
            Regex rgx_rawcdata = new Regex(@"\[([0-9]+),\[([0-9.]+),([0-9.]+),[0-9.]+\]\]");
            Match mtc_rawcdata = rgx_rawcdata.Match(instr_pos);
            double db_tmpdata, db_tmpdata2, db_tmpdata3;
            bool ble_tmpdata1 = double.TryParse(mtc_rawcdata.Groups[1].ToString(), out db_tmpdata);
            bool ble_tmpdata2 = double.TryParse(mtc_rawcdata.Groups[2].ToString(), out db_tmpdata2);
            bool ble_tmpdata3 = double.TryParse(mtc_rawcdata.Groups[3].ToString(), out db_tmpdata3);
            if (!ble_tmpdata1 || !ble_tmpdata2 || !ble_tmpdata3)
            {
                return false;
            }
            posAngle = db_tmpdata;
            // Both axes are scaled by 0.72. For "[90,[5000.5,3000,0]]" this gives posAngle 90,
            // posX 3600.36 and posY 2160.
            posX = db_tmpdata2 * 0.001 * 720;
            posY = db_tmpdata3 * 0.001 * 720;
            return true;
        }
    }
}
