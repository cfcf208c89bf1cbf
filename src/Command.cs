/*
 * Holds command names as static strings, each equal to its field name. They cover authentication
 * and login, purchases, cannon upgrades, player, friend, mail, reward and rank queries, game start
 * and end, item use, finishing the newcomer guide, over-score queries and a heartbeat.
 */
using UnityEngine;

public class Command
{
    public static string AUTH = "AUTH"; //认证
    public static string LOGIN = "LOGIN";
    public static string BUYGOODS = "BUYGOODS";
    public static string BUYCANNON = "BUYCANNON";
    public static string UPGRADECANNON = "UPGRADECANNON";
    public static string QUERYPLAYER = "QUERYPLAYER";
    public static string QUERYFRIENDS = "QUERYFRIENDS";
    public static string STARTGAME = "STARTGAME";
    public static string ENDGAME = "ENDGAME";
    public static string SENDLIVE = "SENDLIVE";
    public static string SENDADDFRIEND = "SENDADDFRIEND";
    public static string QUERYMAIL = "QUERYMAIL";
    public static string RECEIVEMAIL = "RECEIVEMAIL";
    public static string REFUSEMAIL = "REFUSEMAIL";
    public static string QUERYREWARD = "QUERYREWARD";
    public static string RECEIVEREWARD = "RECEIVEREWARD";
    public static string RECEIVEDAILYREWARD = "RECEIVEDAILYREWARD";
    public static string QUERYRANK = "QUERYRANK";
    public static string RECEIVERANKREWARD = "RECEIVERANKREWARD";
    public static string USEITEM = "USEITEM";
    public static string DONENEWERGUIDE = "DONENEWERGUIDE";
    public static string QUERYOVERSCORE = "QUERYOVERSCORE";
    public static string HEARTBEAT = "HEARTBEAT";
}
