/*
 * Holds one player's three cards in a vector and scores them, computing the score on first read
 * and caching it. Each card value divided by 4 gives its rank index. Three equal ranks score 13,
 * and ascending consecutive ranks or the ranks 0, 11, 12 score 12. Three cards that are all 40 or
 * higher score 11. Anything else scores the last digit of the summed ranks.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;


public class HitCard
{
    private ObscuredVector3 _listCard;
    private ObscuredInt _score = -1;
    private int _player = -1;
    public HitCard(int p, ObscuredVector3 list)
    {
        _player = p;
        _listCard = list;
    }
    private ObscuredInt GetScore(ObscuredVector3 vector)
    {
        if ((int)vector.x / 4 == (int)vector.y / 4 && (int)vector.y / 4 == (int)vector.z / 4)
        {
            return 13;
        }
        // Only matches when the cards are already in ascending order x, y, z.
        if ((int)vector.x / 4 + 1 == (int)vector.y / 4 && (int)vector.y / 4 + 1 == (int)vector.z / 4)
        {
            return 12;
        }
        if ((int)vector.x / 4 == 0 && (int)vector.y / 4 == 11 && (int)vector.z / 4 == 12)
        {
            return 12;
        }
        // Reached only after the tests for three equal ranks and runs have failed.
        if (vector.x >= 40 && vector.y >= 40 && vector.z >= 40)
        {
            return 11;
        }
        // Rank values run from 1 to 13 and are capped at 10. Cards 5, 22 and 39 give 2, 6 and 10,
        // which sum to 18 and score 8.
        int valueX = (int)vector.x / 4 + 1;
        int valueY = (int)vector.y / 4 + 1;
        int valueZ = (int)vector.z / 4 + 1;
        valueX = ((valueX > 10) ? 10 : valueX);
        valueY = ((valueY > 10) ? 10 : valueY);
        valueZ = ((valueZ > 10) ? 10 : valueZ);
        return (ObscuredInt)((valueX + valueY + valueZ) % 10);
    }
    public int Score {
        get
        {
            // -1 marks a score that has not been computed yet, so GetScore runs at most once per
            // instance.
            if ((int)_score == -1)
            {
                _score = GetScore(_listCard);
            }
            return _score;
        }
    }
    public int PlayerIndex
    {
        get
        {
            return _player;
        }
    }
    public ObscuredVector3 ListCard
    {
        get
        {
            return _listCard;
        }
    }
}
