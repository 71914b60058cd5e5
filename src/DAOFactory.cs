/*
 * Returns a new LocalPlayerDAOImpl on each call, typed as PlayerDAO.
 */
using UnityEngine;


//<summary>
//抽象工厂方法
//</summary>
public class DAOFactory
{
    public static PlayerDAO CreatePlayerDAO()
    {
        return new LocalPlayerDAOImpl();
    }

}
