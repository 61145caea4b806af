using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A value with its weight now and the weight it takes when it is picked anew.
/// </summary>
public class DataProbability<T>
{
    public T value;
    public float probability;
    public float probabilityReplay;
}

/// <summary>
/// Weighted random picker. It lowers the chance of repeating a value and spreads the remaining
/// weight evenly over the others.
/// </summary>
public class ValueSelector<T> {
    
    public ValueSelector()
    {
        this.values = new List<DataProbability<T>>();
    }

    /// <summary>
    /// Добавить значение
    /// </summary>
    /// <param name="probability">Вероятность 0 - не хочу, 1 - хочу</param>
    /// <param name="probabilityReplay">Вероятность если повтор 0 - не хочу, 1 - хочу</param>
    public void AddValue(T value, float probability, float probabilityReplay)
    {
  
        DataProbability<T> dataProb= new DataProbability<T>();
        dataProb.value= value;
        dataProb.probability= probability;
        dataProb.probabilityReplay= probabilityReplay;
        this.values.Add(dataProb);
    }

    /// <summary>
    /// Очищаем все значения
    /// </summary>
    public void Clear()
    {
        this.values.Clear();
        this.previousIndex = -1;
    }

    /// <summary>
    /// Кол-во значений 
    /// </summary>
    public int Count()
    {
        return this.values.Count;
    }

    /// <summary>
    /// Выбираем следуюшее значение
    /// </summary>
    public T SelectNext()
    {
        // The sum is taken before any change, so the total weight stays the same after the call,
        // unless the picked value's weight alone exceeds it; the others then drop to 0.
        float totalProbability = 0;
       
        for (int i = 0; i < this.values.Count; i++)
        {
            totalProbability += this.values[i].probability;
        }

        int index = ProbabilityIndex(); 

        // Если подряд попали на один и тот же, то уменьшим вероятность
        if (index == this.previousIndex) 
        {
            // Example: with three values, a weight of 0.5 picked twice in a row drops to 0.5 - 0.5
            // / 3 ≈ 0.33.
            this.values[index].probability = this.values[index].probability - (this.values[index].probability / this.values.Count);

        } else 
        { // Переставим индекс
            this.previousIndex = index;  
            // A newly picked value takes its replay weight.
            this.values[index].probability = this.values[index].probabilityReplay;
        }
      

        float currentProbability = this.values[index].probability;

        for(int i = 0; i < this.values.Count; i++)
        {
            if (i == index) continue;

            // Example: with total 3 and current 0.5, each other value gets (3 - 0.5) / 2 = 1.25.
            // With a single value this loop never divides.
            this.values[i].probability = System.Math.Max(0f, (totalProbability - currentProbability) / (this.values.Count - 1));
        }

        return this.values[index].value;
    }

    /// <summary>
    /// Выбрать значение по вероятности
    /// </summary>
    private int ProbabilityIndex()
    {
        float summRandom = 0f;
        foreach (DataProbability<T> data in this.values)
        {
            summRandom += data.probability;
        }

        // Random.value can equal 1, so randomPoint can reach the full sum.
        float randomPoint = Random.value * summRandom;

        for (int i = 0; i < this.values.Count; ++i)
        {
            if (randomPoint < this.values[i].probability)
                return i;
            else
                randomPoint -= this.values[i].probability;
        }
        // Reached when randomPoint equals the sum or all weights are 0.
        return this.values.Count - 1;
    }

    private List<DataProbability<T>> values;
    private int previousIndex = -1;
}
