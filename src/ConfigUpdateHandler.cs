/*
 * Delegate type for callbacks that receive a YandexAppMetricaConfig and return nothing.
 */
using UnityEngine;

public delegate void ConfigUpdateHandler(YandexAppMetricaConfig config);
