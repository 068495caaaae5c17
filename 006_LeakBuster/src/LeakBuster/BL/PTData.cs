/*
 * Keeps the hands loaded for the current player and hands them out as converted IHM2PlayerHand
 * arrays, raising optional callbacks around loading. SelectedPlayerHands does the work: it first
 * routes the repository's QryProgress into LoadingHandsFromDBProgress. If no filtered set is
 * assigned, it reloads from the repository only when CurrentPlayer differs from the player loaded
 * last, converts each raw hand, and fires the done callback. A non-null FilteredSelectedHands
 * skips loading entirely. Set CurrentPlayer before reading SelectedPlayerHands, because
 * IsNewPlayer dereferences it once a previous player exists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LeakBuster.BL.DataRepo;
using LeakBuster.BL.Env;
using LeakBuster.BL;

namespace LeakBuster.BL
{
    public class PTData : IPTData
    {
        /// <summary>
        /// Raw hands from the last repository load, reused on later reads while the same player
        /// stays selected.
        /// </summary>
        private HM2PlayerHand_DB[] _playerHands;
        /// <summary>
        /// Player whose hands _playerHands holds; IsNewPlayer compares it to CurrentPlayer by
        /// Player_ID.
        /// </summary>
        private Player _prevPlayer;
        private EventHandler _loadingHandsFromDB;
        private EventHandler _loadingHandsFromDBDone;
        private EventHandler _loadingHandsFromDBProgress;
        private IHM2PlayerHand[] _filteredHands;
        private Player _selectedPlayer;

        public PTData()
        {

        }

        public bool IsNewPlayer
        {
            // True on the first load, when there is no previous player, or when the IDs differ.
            // For example, previous ID 7 and selected ID 9 gives true and forces a reload.
            get { return this._prevPlayer == null || !(this._selectedPlayer.Player_ID == this._prevPlayer.Player_ID); }
        }

        public EventHandler LoadingHandsFromDB
        {
            get { return this._loadingHandsFromDB; }
            set { this._loadingHandsFromDB = value; }
        }

        /// <summary>
        /// An event handler that will be called after
        /// we have finished loading hands.s
        /// </summary>
        public EventHandler LoadingHandsFromDBDone
        {
            get { return this._loadingHandsFromDBDone; }
            set { this._loadingHandsFromDBDone = value; }
        }

        /// <summary>
        /// This can be null if nothing 
        /// is listening
        /// </summary>
        public EventHandler LoadingHandsFromDBProgress
        {
            get { return this._loadingHandsFromDBProgress; }
            set { this._loadingHandsFromDBProgress = value; }
        }

        /// <summary>
        /// Forwards repository progress to LoadingHandsFromDBProgress, checking for null on every
        /// call because a listener may be attached or removed after the hookup.
        /// </summary>
        private void LoadingHandsFromDBProgress1(object sender, EventArgs e)
        {
            if (this.LoadingHandsFromDBProgress != null)
            {
                this.LoadingHandsFromDBProgress(sender, e);
            }
        }

        public IHM2PlayerHand[] FilteredSelectedHands
        {
            get { return this._filteredHands; }
            set { this._filteredHands = value; }
        }

        public IHM2PlayerHand[] SelectedPlayerHands
        {
            get
            {
                // Subscribes only while QryProgress is null, so repeated reads do not stack the
                // forwarder.
                if (AppEnv.Instance.GetCurrentRepository().QryProgress == null)
                {
                    DataRepository _tpd = AppEnv.Instance.GetCurrentRepository();
                    _tpd.QryProgress += this.LoadingHandsFromDBProgress1;
                }

                if (this.FilteredSelectedHands == null)
                {
                    if (this.IsNewPlayer)
                    {
                        if (this.LoadingHandsFromDB != null)
                        {
                            this.LoadingHandsFromDB(null, null);
                        }

                        this._playerHands =
                            AppEnv.Instance.GetCurrentRepository().GetSelectedPlayerHands(null);

                        // Recording the loaded player lets the next read for the same player skip
                        // the repository call.
                        this._prevPlayer = this._selectedPlayer;
                    }

                    // convert the collection
                    var _phnc = new List<HM2PlayerHand>();
                    // A conversion exception is only logged. The hands converted before it are
                    // still returned and the done callback still fires. A null _playerHands also
                    // throws here and yields an empty array.
                    try
                    {
                        foreach (var _phn in this._playerHands)
                        {
                            _phnc.Add(_phn.ConvertToHM2Hand());
                        }
                    }
                    catch (Exception e)
                    {
                        Logger.Log(string.Format("Exception Msg: {0}", e));
                    }

                    if (this.LoadingHandsFromDBDone != null)
                    {
                        this.LoadingHandsFromDBDone(null, null);
                    }

                    GC.Collect();
                    // Each read returns a new array of freshly converted hands.
                    return _phnc.ToArray();
                }
                else
                {
                    if (this.LoadingHandsFromDBDone != null)
                    {
                        this.LoadingHandsFromDBDone(null, null);
                    }

                    GC.Collect();
                    // The filtered array itself is returned, with no conversion or copy.
                    return this.FilteredSelectedHands;
                }
            }
        }

        public IHM2PlayerHand[] PlayerHands
        {
            get
            {
                // Converts on every read and returns an empty array before anything has been
                // loaded.
                return this._playerHands == null ?
                    new IHM2PlayerHand[0] :
                    this._playerHands.Select(x => x.ConvertToHM2Hand()).ToArray();
            }
        }

        public DBInfo DatabaseContext { get; set; }

        /// <summary>
        /// Gets or sets the current player
        /// </summary>
        public Player CurrentPlayer
        {
            get { return this._selectedPlayer; }
            set { this._selectedPlayer = value; }
        }
    }
}
