namespace Vigilante
{
    using System;

    public class CharUtils
    {
        // Raises currentHP by amount, never past maxHP
        public static void heal(Character c, int amount)
        {
            c.currentHP = Math.Min(c.currentHP + amount, c.maxHP);
        }

        // Lowers currentHP by amount
        public static void hurt(Character c, int amount)
        {
            c.currentHP -= amount;
        }
    }
}
