; Water: a ripple. The horizontal texture coordinate is shifted by 0.01 * sin(20 * pi * y),
; ten waves down the picture. sincos needs its angle in [-pi, pi]: the angle is brought there with frc.
ps_2_0
def c0, -1.5500992e-006, -2.1701389e-005, 0.0026041667, 0.00026041668 ; D3DSINCOSCONST1
def c1, -0.020833334, -0.125, 1, 0.5                                  ; D3DSINCOSCONST2
def c2, 10, 0.5, 6.28318531, -3.14159265  ; waves, half a wave, 2 pi, -pi
def c3, 0.01, 0, 0, 0       ; amplitude of the shift
dcl t0.xy
dcl_2d s0
mad r0.x, t0.y, c2.x, c2.y  ; r0.x = 10 * y + 0.5
frc r0.x, r0.x
mad r0.x, r0.x, c2.z, c2.w  ; r0.x = 20 * pi * y, brought into [-pi, pi)
sincos r1.y, r0.x, c0, c1   ; r1.y = sin(20 * pi * y)
mad r2.x, r1.y, c3.x, t0.x  ; r2.x = x + 0.01 * sin(20 * pi * y)
mov r2.y, t0.y              ; r2.y = y
texld r2, r2, s0            ; colour at the shifted coordinate
mov oC0, r2
