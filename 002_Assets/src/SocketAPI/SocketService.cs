/*
 * Runs the client's single server connection: it connects on a background task, authorizes with
 * the stored settings, reads typed packets and forwards each parsed packet to the current
 * ISocketListener. The service passes itself to socket.Connect and socket.StartListening. Its
 * OnConnect, OnDisconect, OnError and OnDataRcieve methods react to connection events and to each
 * incoming packet's type and size. Sender methods share one pattern: check IsConnected, remember
 * the caller as the listener, then send a command or serialized pack, so replies go to whichever
 * caller sent last. Reconnecting is indirect: Reconnect stores a restart action in OnStoped and
 * stops listening, and the disconnect callback runs that action once.
 */
using System;
using System.Collections.Generic;
using RenvaLia.Bean;
using RenvaLia.PCLHelpers;
using System.Threading.Tasks;
using RenvaLia.ScreenControllers;
using RenvaLia.SocketPaskages;
using RenvaLia.Сonstants;
using RenvaLia.Shop;

namespace RenvaLia.SocketAPI
{
    public sealed class SocketService : SocketHandlerListener
    {
        /// <summary>
        /// Replaced by most sender methods and by SetListener. Every received packet therefore goes
        /// to whichever listener made the latest call, not necessarily the one that sent the
        /// matching request.
        /// </summary>
        private ISocketListener listener;
        private string Name = "";
        private SocketClient socket;
        private String Login;
        private String Pass;
        private LocalSettings Settings;
        private bool Runing = true;
        /// <summary>
        /// Human-readable status text, moved through connecting, authorization and result stages
        /// and written to the listener log by ShowGameState.
        /// </summary>
        public String CurrentState = "Input your e-mail and password!";
        private bool IsConnect = false;
        private bool IsAuthorized = false;
        public bool AutoReconnect { get; set; }
        private long LastConnectTime;
        /// <summary>
        /// With a limit of 1, a single error counted by the socket is enough for IsConnected to
        /// report false and start a reconnect.
        /// </summary>
        private const int MaxErrors = 1;

        public String ServerURL
        {
            get { return socket.address; }
        }
        /// <summary>
        /// Set false by CheckConnection before it pings. It is set true by the ping reply, by
        /// authorization success and by most game-pack replies, so any of them counts as proof the
        /// link is alive.
        /// </summary>
        private bool isPingOk = false;
        /// <summary>
        /// One-shot restart action: Reconnect fills it, and the disconnect handler runs it once and
        /// clears it, so a later disconnect does not restart again.
        /// </summary>
        private Action OnStoped;

        public SocketService(SocketClient client, ISocketListener listener, LocalSettings settings)
        {
            this.socket = client;
            this.listener = listener;
            this.Login = settings.Login;
            this.Pass = settings.Password;
            this.Name = settings.Name;
            this.Settings = settings;
            AutoReconnect = true;
            IsConnect = false;
            IsAuthorized = false;
            // Connecting starts at the end of construction, after socket, listener and settings
            // are stored, because the background task uses them straight away.
            StartConnection();
        }

        public void StartConnection(String ip = null)
        {
            // The connect runs on a thread-pool task so the caller is not blocked. CurrentState
            // changes to the authorization stage only after socket.Connect returns.
            Task.Factory.StartNew(() =>
            {
                AppController.Instance.NativeApp.LogErrors(" Socket", " cconecting");
                socket.Connect(this, null);
                CurrentState = Strings.Authorization;
            });
        }

        public void Stop()
        {
            socket.StopListening();
        }



        public void OnConnect()
        {
            IsConnect = true;
            // Listening starts before the authorization request is sent, so the server's reply
            // already has this service as its handler.
            socket.StartListening(this);
            AppController.Instance.NativeApp.LogErrors(" Socket", " Listening");
            Authorization();
            AppController.Instance.NativeApp.LogErrors(" Socket", " Authorization");
        }

        public void OnDisconect()
        {
            IsConnect = false;
            IsAuthorized = false;
            // The flags are cleared before the action runs, so a restart started here begins from
            // the not-connected, not-authorized state.
            if( OnStoped != null) OnStoped();
            OnStoped = null;
        }


        public void OnError(String error)
        {
            // Only reports the lost state to the listener. The connection flags are left as they
            // are, so IsConnected decides separately whether to reconnect.
            listener.ConnectionState(false);
        }


        /// <summary>
        /// type selects the reader, and size is the body length each reader passes to the socket.
        /// An exception from any reader is caught here and logged as a generic message. Most
        /// readers also catch their own exceptions and drop the packet silently.
        /// </summary>
        public void OnDataRcieve(short type, short size)
        {
            try
            {
                switch (type)
                {
                    case SocketComands.TEXT_MSG_:
                        RecieveTextMsg();
                        break;
                    case SocketComands.AUTHORIZATION_OK_:
                        RecieveUser(size);
                        break;
                    // A rejected login stops listening without storing a restart action, so this
                    // branch by itself does not reconnect.
                    case SocketComands.AUTHORIZATION_ERROR:
                        IsAuthorized = false;
                        CurrentState = Strings.Authorization_error;
                        socket.StopListening();
                        break;
                    case SocketComands.CREATE_GAME_OK_:
                        RecieveGamePack(size);
                        break;
                    case SocketComands.RESTART_GAME_OK:
                        RecieveGamePackRestart(size);
                        break;
                    case SocketComands.GET_GAME_OK:
                        // GET_GAME_OK and CONNECT_TO_GAME_OK replies are read the same way, as a
                        // full game pack that is decompressed before delivery.
                        RecieveOldGamePack(size);
                        break;
                    case SocketComands.UPDATE_GAME_OK:
                        RecieveGameUpdate(size);
                        break;
                    case SocketComands.GET_GAMES_LIST_OK:
                        RecieveGamesList(size);
                        break;
                    case SocketComands.CONNECT_TO_GAME_OK:
                        RecieveOldGamePack(size);
                        break;
                    case SocketComands.FX_OK_:
                        RecieveFXPack(size);
                        break;
                    case SocketComands.SOUND_MSG_:
                        RecieveSoundMsg(size);
                        break;
                    case SocketComands.PING_TEST_OK_:
                        RecievePing(size);
                        break;
                    case SocketComands.GET_PRICES_OK:
                        RecievePriceList(size);
                        break;
                    case SocketComands.GET_AVATAR_OK:
                        RecieveAvatar(size);
                        break;
                    case SocketComands.ERROR_:
                        RecieveErrorPack(size);
                        break;
                    case SocketComands.TEXT_MESSAGE:
                        RecieveMessage(size);
                        break;
                    default:
                        // Unknown packet types are not parsed. Control passes to socket.ResetData
                        // instead of reading a body of size bytes.
                        socket.ResetData();
                        break;
                }
            }
            catch (Exception e)
            {
                listener.Log("ERROR resive msg");
            }
        }

        void RecieveTextMsg()
        {
            String msg = null;
            listener.RecieveTextMsg(msg);
        }
        /// <summary>
        /// Callbacks queued by CheckConnection(listener, OnPing). They run, and the list is
        /// cleared, on the next ping reply or successful authorization, so each runs at most once.
        /// </summary>
        List<Action> OnResievePing = new List<Action>();
        /// <summary>
        /// Order matters: the user pack is read and the connection is marked authorized and alive
        /// before the queued ping callbacks run, and the listener receives the user last.
        /// </summary>
        void RecieveUser(int size)
        {
            try
            {
                CurrentState = Strings.Authorization_Ok;
                var pack = (UserPack)socket.GetPack<UserPack>(size);
                IsAuthorized = true;
                isPingOk = true;
                listener.ConnectionState(true);
                ShowGameState();
                foreach(var a in OnResievePing)
                {
                    a();
                }
                OnResievePing.Clear();

                if (listener != null)
                    listener.RecieveUser(pack);
            }
            catch (Exception e)
            {
                listener.Log("ERROR parsing data");
            }


        }
        void RecieveSoundMsg(short size)
        {
            if (listener == null) return;
            try
            {
                byte[] pack = new byte[size];
                socket.Available();
                pack = socket.Receive(size);

                listener.RecieveSoundMsg(pack);
            }
            catch (Exception e)
            {
            }
        }

        void RecieveGamePack(short size)
        {
            try
            {
                isPingOk = true;
                var pack = (GamePack)socket.GetPack<GamePack>(size);
                // Create, restart and full-game replies are decompressed before delivery. The
                // UPDATE_GAME_OK reader below passes its pack on as read.
                pack.Decompress();

                if (listener != null)
                    listener.RecieveGame(pack);
            }
            catch (Exception e)
            {
            }
        }
        void RecieveOldGamePack(short size)
        {
            try
            {
                isPingOk = true;
                var pack = (GamePack)socket.GetPack<GamePack>(size);
                pack.Decompress();
                if (listener != null)
                    listener.RecieveGame(pack);

            }
            catch (Exception e)
            {

            }
        }

        void RecieveGameUpdate(short size)
        {
            try
            {
                isPingOk = true;
                var pack = (GamePack)socket.GetPack<GamePack>(size);
                if (listener != null)
                    listener.RecieveGameUpdate(pack);

            }
            catch (Exception e)
            {

            }
        }


        void RecieveGamesList(short size)
        {
            try
            {
                var pack = (AllGamesPack)socket.GetPack<AllGamesPack>(size);
                if (listener != null)
                    listener.RecieveGamesList(pack);

            }
            catch (Exception e)
            {

            }
        }

        /// <summary>
        /// Unlike the other game-pack readers, this one does not set isPingOk, so a restart reply
        /// alone does not satisfy a pending CheckConnection.
        /// </summary>
        void RecieveGamePackRestart(short size)
        {
            try
            {
                var pack = (GamePack)socket.GetPack<GamePack>(size);
                pack.Decompress();
                if (listener != null)
                    listener.RecieveGame(pack);

            }
            catch (Exception e)
            {

            }
        }

        void RecieveErrorPack(short size)
        {
            try
            {
                var pack = (ErrorPack)socket.GetPack<ErrorPack>(size);
                if (listener != null)
                    listener.RecieveError(pack);

            }
            catch (Exception e)
            {

            }
        }

        void RecieveMessage(short size)
        {
            try
            {
                var pack = (MessagePack)socket.GetPack<MessagePack>(size);
                if (listener != null)
                    listener.RecieveMessage(pack);

            }
            catch (Exception e)
            {

            }
        }

        void RecieveFXPack(short size)
        {
            try
            {
                AudioFXPack pack = (AudioFXPack)socket.GetPack<AudioFXPack>(size);
                if (listener != null)
                    listener.RecieveFX(pack);
            }
            catch (Exception e)
            {
            }
        }

        void RecieveAvatar(short size)
        {
            try
            {
                AvatarPack pack = (AvatarPack)socket.GetPack<AvatarPack>(size);
                if (listener != null)
                    listener.RecieveAvatar(pack);
            }
            catch (Exception e)
            {
            }
        }

        void RecievePriceList(short size)
        {
            try
            {
                var pricelist = (PriceList)socket.GetPack<PriceList>(size);
                if (listener != null)
                    listener.RecievePrice(pricelist);
            }
            catch (Exception e)
            {

            }
        }
        void RecievePing(short size)
        {
            isPingOk = true;
            // Elapsed time since the last ping or connect timestamp. For example, LastConnectTime
            // 1000 and a reply at 1045 log "45ms". The queued callbacks then run once and are
            // cleared.
            long time = Timer.GetCurrTime() - LastConnectTime;
            foreach (var a in OnResievePing)
            {
                a();
            }
            OnResievePing.Clear();
            if(listener != null)
            listener.Log(time+"ms");
        }

        ///////////////////////////Sending
        void Authorization()
        {
            // The pack is built from Settings plus the current UI language, not from the Login and
            // Pass fields, so new credentials take effect only by replacing Settings.
            socket.SendGsonObject(new AuthorPack(Settings, AppController.Instance.NativeApp.GetGUIcontroller().GetLanguage()), SocketComands.AUTHORIZATION_);
        }

        public void CreateNewGame(ISocketListener listener, CreateGamePack gamePack)
        {
            // Like every sender below, a failed check drops the request rather than queuing it,
            // and the check itself may start a reconnect.
            if (!IsConnected()) return;
            this.listener = listener;
            socket.SendGsonObject(gamePack, SocketComands.CREATE_GAME_);
        }

        public void RestartGame(ISocketListener listener)
        {
            if (!IsConnected()) return;
            this.listener = listener;
            socket.SendCommand(SocketComands.RESTART_GAME_);
        }

        public void GetGame(ISocketListener listener)
        {
            if (!IsConnected()) return;
            this.listener = listener;
            socket.SendCommand(SocketComands.GET_GAME_);
        }


        public void GetGamesList(ISocketListener listener)
        {
            if (!IsConnected()) return;
            this.listener = listener;
            socket.SendCommand(SocketComands.GET_GAMES_LIST);
        }

        public void ConnectToGame(ISocketListener listener, ConnectToGamePack pack)
        {
            if (!IsConnected()) return;
            this.listener = listener;
            // Some senders also point socket.Controller at the caller, while others change only
            // this.listener. SetListener updates both.
            socket.Controller = listener;
            socket.SendGsonObject(pack, SocketComands.CONNECT_TO_GAME);
        }

        public void StopGame(ISocketListener listener)
        {
            if (!IsConnected()) return;
            this.listener = listener;
            socket.SendCommand(SocketComands.STOP_GAME_);
        }

        public void ExitFromGame(ISocketListener listener)
        {
            if (!IsConnected()) return;
            this.listener = listener;
            socket.SendCommand(SocketComands.EXIT_FROM_GAME);
        }

        public void UpdatePlayer(ISocketListener listener, PlayerPack player)
        {
            // Here and in SendPack, the listener is replaced before the connection check, so it
            // changes even when nothing is sent.
            this.listener = listener;
            if (!IsConnected()) return;
            // Player updates send player.ShortCopy() instead of the pack passed in.
            PlayerPack minPack = player.ShortCopy();
            socket.SendGsonObject(minPack, SocketComands.UPDATE_PLAYER);
        }

        public void SendPack(ISocketListener listener, Object obj, short comand)
        {
            this.listener = listener;
            if (!IsConnected()) return;
            socket.SendGsonObject(obj, comand);
        }

        public void UpdatePlayerPosition(ISocketListener listener, PlayerPack player)
        {
            if (!IsConnected()) return;
            this.listener = listener;
            PlayerPack minPack = player.ShortCopy();
            socket.SendGsonObject(minPack, SocketComands.UPDATE_PLAYER_POSITION);
        }

        public void UpdatePlayerPosition(PlayerPack player)
        {
            if (!IsConnected()) return;
            PlayerPack minPack = player.ShortCopy();
            socket.SendGsonObject(minPack, SocketComands.UPDATE_PLAYER_POSITION);
        }

        public void SetBomb(ISocketListener listener, BombPack bombPack)
        {
            if (!IsConnected()) return;
            this.listener = listener;
            socket.SendGsonObject(bombPack, SocketComands.SET_BOMB_);
        }

        public void HitInPlayer(ISocketListener listener, PlayerPack player)
        {
            if (!IsConnected()) return;
            this.listener = listener;
            socket.SendGsonObject(player.ShortCopy(), SocketComands.HIT_IN_PLAYER_);
        }

     

        public void SendPingTest()
        {
            if (!IsConnected()) return;
            // The timestamp is stored just before sending, so RecievePing can measure the round
            // trip.
            LastConnectTime = Timer.GetCurrTime();
            socket.SendCommand(SocketComands.PING_TEST_);
        }

        public void SendSoundMsg(byte[] data)
        {
            if (!IsConnected()) return;
            socket.SendData(data, SocketComands.SOUND_MSG_);
        }

        public void GetGameUpdate(ISocketListener listener)
        {
            if (!IsConnected()) return;
            this.listener = listener;
            socket.Controller = listener;
            socket.Controller = listener;
            socket.SendCommand(SocketComands.GET_GAME_UPDATE_);
        }

        public void GetPlayerAvatar(ISocketListener listener, AvatarPack avatar)
        {
            if (!IsConnected()) return;
            this.listener = listener;
            socket.Controller = listener;
            socket.SendGsonObject(avatar, SocketComands.GET_AVATAR);
        }



        public void GetPriceList(ISocketListener listener)
        {
            if (!IsConnected()) return;
            this.listener = listener;
            socket.Controller = listener;
            socket.SendCommand(SocketComands.GET_PRICES_);
        }

        public void MakePurchase(ISocketListener listener, PurchasePack purchase)
        {
            if (!IsConnected()) return;
            this.listener = listener;
            // The purchase goes out with the numeric command code 105 rather than a SocketComands
            // constant.
            socket.SendGsonObject(purchase, 105);
        }

        public void AddGift(ISocketListener listener, GiftPack gift)
        {
            if (!IsConnected()) return;
            this.listener = listener;
            socket.SendGsonObject(gift, SocketComands.ADD_GIFT);
        }


        public void DeleteGift(ISocketListener listener, GiftPack gift)
        {
            if (!IsConnected()) return;
            this.listener = listener;
            socket.SendGsonObject(gift, SocketComands.DELL_GIFT);
        }

        public void SendTextMessage(ISocketListener listener, MessagePack pack)
        {
            if (!IsConnected()) return;
            this.listener = listener;
            socket.SendGsonObject(pack, SocketComands.TEXT_MESSAGE);
        }

        public bool CheckConnection(ISocketListener listener, Action OnPing)
        {
            // The callback fires only when a ping reply or authorization arrives, so it can stay
            // queued across a reconnect. The returned value is always true regardless of the
            // outcome.
            OnResievePing.Add(OnPing);
            CheckConnection(listener);
            return true;
        }
        public void CheckConnection(ISocketListener listener)
        {
            this.listener = listener;
            // Runs on a background task: it clears isPingOk, pings, and blocks for 2000 ms. If any
            // reply set the flag in that window it reports up; otherwise it reports down and
            // reconnects. It sends without calling IsConnected first, and the lambda uses the
            // listener argument, not the field.
            Task.Factory.StartNew(() =>
            {
                isPingOk = false;
                LastConnectTime = Timer.GetCurrTime();
                socket.SendCommand(SocketComands.PING_TEST_);
                (Task.Delay(2000)).Wait();
                if (!isPingOk)
                {
                    
                    listener.ConnectionState(false);
                    Reconnect();
                }
                else
                    listener.ConnectionState(true);
            });
        }

        public void Reconnect(LocalSettings settings)
        {
            Login = settings.Login;
            Pass = settings.Password;
            Name = settings.Name;
            Settings = settings;
            // Credentials, Settings and the socket address are replaced before reconnecting, so
            // the next connect and authorization use the new server and login.
            socket.address = settings.ServerURL;
            Reconnect();
        }

        public void Reconnect()
        {
            IsAuthorized = false;
            IsConnect = false;
            
            // The restart action must be stored before StopListening, since stopping can lead to
            // the disconnect callback that runs it.
            OnStoped = () => StartConnection(null);
            socket.StopListening();
            listener.ConnectionState(false);
            
        }

        void Stoped()
        {
            Runing = false;
            try
            {


                if (socket != null)
                    socket.Disconnect();
                IsAuthorized = false;
                IsConnect = false;
                if (listener != null)
                {
                    listener.Log("SocketManager stoped");
                   
                    listener.ConnectionState(false);
                }
                if (OnStoped != null) OnStoped();
                OnStoped = null;
            }
            catch (Exception e)
            {
            }
        }


        void ConnectAndAuthor()
        {
            try
            {
                CurrentState = Strings.Connecting;
                ShowGameState();
                socket.Connect();
                IsConnect = true;
                CurrentState = Strings.Authorization;
                Authorization();
                Runing = true;
            }
            catch (Exception e)
            {
                CurrentState = Strings.Authorization_error;
                ShowGameState();
                Runing = false;
                IsConnect = false;
                IsAuthorized = false;

            }
        }

        void ShowGameState()
        {
            // Writes CurrentState to the listener log; with no listener it does nothing.
            if (listener != null) listener.Log(CurrentState);
        }

        public void SetLastConnectTime(long lastConnectTime)
        {
            this.LastConnectTime = lastConnectTime;
        }

        public void SetListener(ISocketListener listener)
        {
            this.listener = listener;
            // Updates both the service's listener and socket.Controller, keeping the two targets
            // the same.
            socket.Controller = listener;
        }

        public bool IsAuthorizedNow()
        {
            return IsAuthorized;
        }

        public bool IsConnected()
        {
            // Asking whether the link is up has a side effect. When the socket has counted any
            // error or no connection is recorded, this starts Reconnect before returning false.
            if (socket.Errors >= MaxErrors || !IsConnect)
            {
                Reconnect();
                return false;
            }
            return true;
        }
    }
}
