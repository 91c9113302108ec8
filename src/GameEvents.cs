using System;
using UnityEngine;

/// <summary>
/// Đăng ký và gửi các sự kiện trong game
/// </summary>
public static class GameEvents
{
    // khi thay đổi thông tin người chơi như tên, sắp, tiền, đẳng cấp
    public static Action ChangePlayerInfo;
}
