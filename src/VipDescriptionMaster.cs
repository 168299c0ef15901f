/*
 * A data record for one VIP comparison row: an id, an integer color, and a title plus free and VIP
 * messages in Japanese, English and Chinese. All fields are set through the single constructor.
 */
using UnityEngine;

public class VipDescriptionMaster
{
    public int id = 0;
    public int color = 0;
    public string titleJP = string.Empty;
    public string titleEN = string.Empty;
    public string titleCN = string.Empty;
    public string messageFree = string.Empty;
    public string messageFreeEN = string.Empty;
    public string messageFreeCN = string.Empty;
    public string messageVip = string.Empty;
    public string messageVipEN = string.Empty;
    public string messageVipCN = string.Empty;
    /// <summary>
    /// Arguments are assigned in order with no checks, so a null argument replaces the string.Empty
    /// default.
    /// </summary>
    public VipDescriptionMaster(int id,int color,string titleJP,string titleEN,string titleCN,string messageFree,string messageFreeEN, string messageFreeCN,string messageVip,string messageVipEN,string messageVipCN)
    {
        this.id = id;
        this.color = color;
        this.titleJP = titleJP;
        this.titleEN = titleEN;
        this.titleCN = titleCN;
        this.messageFree = messageFree;
        this.messageFreeEN = messageFreeEN;
        this.messageFreeCN = messageFreeCN;
        this.messageVip = messageVip;
        this.messageVipEN = messageVipEN;
        this.messageVipCN = messageVipCN;
    }
}
