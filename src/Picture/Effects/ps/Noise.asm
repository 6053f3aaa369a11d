; Noise: grain. A hash of the texture coordinate, frac(sin(dot(uv, (12.9898, 78.233))) * 43758.5453),
; gives each pixel a value in [0, 1), turned into a grain of -0.1 to 0.1 scaled by the alpha and added
; to the colour, kept between 0 and the alpha (premultiplied colours).
ps_2_0
def c0, -1.5500992e-006, -2.1701389e-005, 0.0026041667, 0.00026041668 ; D3DSINCOSCONST1
def c1, -0.020833334, -0.125, 1, 0.5                                  ; D3DSINCOSCONST2
def c2, 12.9898, 78.233, 0.15915494, 0.5   ; hash vector, 1 / (2 pi), half a turn
def c3, 6.28318531, -3.14159265, 43758.5453, 0
def c4, 0.2, -0.1, 0, 0     ; grain range and offset
dcl t0.xy
dcl_2d s0
texld r0, t0, s0            ; r0 = colour under the pixel
mul r1.xy, t0, c2
add r1.x, r1.x, r1.y        ; r1.x = dot(uv, hash vector)
mad r1.x, r1.x, c2.z, c2.w
frc r1.x, r1.x
mad r1.x, r1.x, c3.x, c3.y  ; the same angle brought into [-pi, pi)
sincos r2.y, r1.x, c0, c1   ; r2.y = sin(dot)
mul r2.x, r2.y, c3.z
frc r2.x, r2.x              ; r2.x = hash in [0, 1)
mad r2.x, r2.x, c4.x, c4.y  ; r2.x = grain in [-0.1, 0.1)
mad r3.xyz, r2.x, r0.w, r0  ; add the grain, scaled by the alpha
max r3.xyz, r3, c3.w        ; not below black
min r3.xyz, r3, r0.w        ; not above the alpha
mov r3.w, r0.w              ; keep the alpha
mov oC0, r3
