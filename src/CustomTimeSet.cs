/*
 * Time settings: a custom DateTime, a speed multiplier and a bool flag.
 */
using System;

public class CustomTimeSet
{
	public DateTime customTime;
	public double timeSpeed;
	public bool custom;
}
