/*
 * Keeps a fixed set of 128 players, each given its own index and the same storage and camera
 * manager. Callers reach or replace a player by index, ask whether every player has stopped, and
 * release them all through Dispose.
 */
namespace TALVATO.VASW50.NetworkRecorder.PlayerManagement
{
    using TALVATO.VASW50.NetworkRecorder.StorageManagement;
    /// <summary>
    /// Playerを管理する。
    /// </summary>
    public class PlayerManager : System.IDisposable
    {
        public PlayerManager(VideoStorage storage, TALVATO.VASW50.NetworkRecorder.CameraManagement.CameraManager cameramanager)
        {
            // The loop bound must match the array size, so that every slot from 0 to 127 holds a
            // player whose index equals its position.
            for (int i = 0; i < 128; i++)
            {
                this.m_apPlayer[i] = new Player(i, storage, cameramanager);
            }
        }

        // ================ Dispose
        #region Dispose
        /// <summary>
        /// このインスタンスまたはそのサブクラスが使用しているリソースを解放する。
        /// </summary>
        public void Dispose()
        {
            //リソースの解放
            foreach (Player player in this.m_apPlayer)
            {
                // This relies on every slot holding a player, including any put there through the
                // indexer.
                player.Dispose();
            }
            System.GC.SuppressFinalize(this);
        }
        #endregion Dispose

        // ================ プロパティ
        #region proterty

        /// <summary>
        /// インデックス参照プロパティ
        /// </summary>
        public Player this[int index]
        {
            get
            {
                return this.m_apPlayer[index];
            }
            set
            {
                // The replaced player is not disposed here, so the caller stays responsible for
                // it.
                this.m_apPlayer[index] = value;
            }
        }

        /// <summary>
        /// 全チャンネルのプレイヤーが停止している時、真を返すプロパティ。
        /// 自動停止状態でも真を返す。
        /// </summary>
        public bool IsAllStopped
        {
            get
            {
                // Returns false at the first player still running, so the check ends early.
                foreach (Player player in this.m_apPlayer)
                {
                    if (!player.IsStopped)
                    {
                        return false;
                    }
                }
                return true;
            }
        }

        #endregion proterty

        // =============== フィールド
        #region fileld
        private Player[] m_apPlayer = new Player[128];
        #endregion fileld
    }
}
