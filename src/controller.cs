/*
 * Drives a four-wheeled body through WheelCollider torque. Vertical input pushes all wheels.
 * Horizontal input adds torque on front-left and rear-right and subtracts it on front-right and
 * rear-left. Q and E spin the body in place. Steering angles are set once in Start from each
 * WheelInfo and never change.
 */
using System;
using UnityEngine;
using Photon.Pun;

public class controller : MonoBehaviour
{
    public float speedH = 2.0f;
    public float speedv = 2.0f;
    private float yaw;
    public WheelInfo FL_wheel;
    public WheelInfo FR_wheel;
    public WheelInfo RL_wheel;
    public WheelInfo RR_wheel;
    public float maxMotorTorque;
    public float maxSteeringAngle;
    
    public void Start()
    {
        FL_wheel.wheel.steerAngle = FL_wheel.steering;
        FR_wheel.wheel.steerAngle = FR_wheel.steering;
        RL_wheel.wheel.steerAngle = RL_wheel.steering;
        RR_wheel.wheel.steerAngle = RR_wheel.steering;
    }
    public void FixedUpdate(){
        
        // For example, with maxMotorTorque 100 and full forward plus full right input, FL and RR
        // get 200 while FR and RL get 0.
        float vertical = maxMotorTorque*Input.GetAxis("Vertical");
        float horizontal = maxMotorTorque*Input.GetAxis("Horizontal");
        FL_wheel.wheel.motorTorque =vertical + horizontal;
        FR_wheel.wheel.motorTorque =vertical - horizontal;
        RL_wheel.wheel.motorTorque = vertical - horizontal;
        RR_wheel.wheel.motorTorque = vertical + horizontal;

        // Q drives the left wheels backward and the right wheels forward, and E does the reverse.
        // Both replace the torque set above, and if both are held E wins because it runs last.
        if (Input.GetKey("q")){
            FL_wheel.wheel.motorTorque = -maxMotorTorque;
            FR_wheel.wheel.motorTorque = maxMotorTorque;
            RL_wheel.wheel.motorTorque = -maxMotorTorque;
            RR_wheel.wheel.motorTorque = maxMotorTorque;
        } 
        if (Input.GetKey("e")){
            FL_wheel.wheel.motorTorque = maxMotorTorque;
            FR_wheel.wheel.motorTorque =-maxMotorTorque;
            RL_wheel.wheel.motorTorque = maxMotorTorque;
            RR_wheel.wheel.motorTorque = -maxMotorTorque;
        }
        // While J is held, mouse X turns the body by setting its euler angles directly, which also
        // zeroes its pitch and roll.
        if (Input.GetKey("j")){
            yaw += speedH * Input.GetAxis("Mouse X");
            transform.eulerAngles = new Vector3(0,yaw, 0);
        }
    }
}

/// <summary>
/// Pairs a WheelCollider with the fixed steering angle applied in Start.
/// </summary>
[Serializable]
public class WheelInfo {
     public WheelCollider wheel;
     public float steering;
 }
