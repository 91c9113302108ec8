using System.Collections;
using UnityEngine;

public class Check
{
    /// <summary>
    /// Returns a code for a card selection: 1 single, 2 pair, 3 triple, 4 four of a kind, length+2
    /// for a straight, length/2+12 for consecutive pairs, 0 if invalid.
    /// </summary>
    public int checkValid(ArrayList temp, int length)
    {   //trả về số đại diện điểm số số thùng
        //temp: mảng các số lựa chọn từ client
        //length: kích thước temp
        int[] res = new int[13];
        //1: bài mậu thầu
        //2: đôi
        //3: sám
        //4: tứ quý
        //>=12: bài đẹp
        //>=6: sảnh
        if (length == 1)
        {//Bài mậu thầu
            return 1;
        }
        // res holds at most 13 cards; a longer length overflows.
        for (int i = 0; i < length; i++)
        {
            res[i] = (int)temp[i];
        }
        if (length == 2)
        {//Dỏi
            if (res[0] / 4 == res[1] / 4)
            {
                return 2;
            }
            else
            {
                return 0;
            }
        }
        if (length == 3)
        {//Xem có phải sám ko
            if (res[0] / 4 == res[1] / 4 && res[1] / 4 == res[2] / 4)
            {
                return 3;
            }
        }
        if (length == 4)
        {//Xem có phải tứ quý ko
            if (res[0] / 4 == res[1] / 4 && res[1] / 4 == res[2] / 4 && res[2] / 4 == res[3] / 4)
            {
                return 4;
            }
        }
        // Indices 48 and above cannot be part of a straight or of consecutive pairs.
        for (int i = 0; i < length; i++)
        {
            if (res[i] > 47)
            {
                return 0;
            }
        }
        //Xem có phải sảnh ko
        bool isAcc = true;
        for (int i = 1; i < length; i++)
        {
            if (res[i] / 4 - res[i - 1] / 4 != 1)
            {
                isAcc = false;
                break;
            }
        }
        if (isAcc == true)
        {
            return length + 2;
        }
        if (length >= 6 && length % 2 == 0)
        {//Xem có phải sám sảnh
            bool isSamSanh = true;
            if (res[0] / 4 != res[1] / 4)
            {
                isSamSanh = false;
            }
            else
            {
                for (int i = 2; i < length; i++)
                {
                    if (i % 2 == 0)
                    {
                        // Reads res[i+1], so length must be even, which the check above ensures.
                        if (res[i] / 4 != res[i + 1] / 4 || res[i] / 4 - res[i - 1] / 4 != 1)
                        {
                            isSamSanh = false;
                            break;
                        }
                    }
                }
            }
            if (isSamSanh == true)
            {
                return length / 2 + 12;
            }
        }
        return 0;
    }
}
