/*
 * Wraps a single list of GameInfo entries in one public field.
 */
using System.Collections.Generic;

namespace RenvaLia.SocketPaskages
{
    public class AllGamesPack
    {
        public List<GameInfo> gameInfo;
    }
}
